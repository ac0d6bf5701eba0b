// Stand-in for LIBIISTAT.LBStatHelper (company stats SDK): one shared instance and its sub-instances;
// InitMT is the stats SDK's init (it makes RenveVanHelper.IsInited true); purchases go to TrackedEvents.All.
using System;
using System.Collections.Generic;

namespace LIBIISTAT
{
    public class LBStatHelper
    {
        private static LBStatHelper s_Instance;
        private static readonly Dictionary<Type, LBStatHelper> s_SubInstances = new Dictionary<Type, LBStatHelper>();

        protected LBStatHelper()
        {
        }

        public static LBStatHelper Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new LBStatHelper();
                }
                return s_Instance;
            }
        }

        public static void CreateInstance<T>() where T : LBStatHelper
        {
            T created = (T)Activator.CreateInstance(typeof(T), true);
            s_SubInstances[typeof(T)] = created;
            s_Instance = created;
        }

        public static T GetSubInstance<T>() where T : LBStatHelper
        {
            LBStatHelper found;
            if (s_SubInstances.TryGetValue(typeof(T), out found))
            {
                return (T)found;
            }
            return s_Instance as T;
        }

        public void InitMT(string a, string b)
        {
            TrackedEvents.Add("LBStat init " + a + "," + b);
            RenveVanHelper.IsInited = true;
        }

        public void TrackPaurchase(string currency, int cents, string key, object[] args)
        {
            string line = "LBStat purchase " + currency + "," + cents + "," + key;
            string joined = RenveVanHelper.JoinArgs(args);
            if (joined.Length > 0)
            {
                line += "," + joined;
            }
            TrackedEvents.Add(line);
        }
    }
}
