// Stand-in for LIBIISTAT.HCGStatHelper (company stats SDK, a sub-instance of LBStatHelper): DoInit goes to TrackedEvents.All.

namespace LIBIISTAT
{
    public class HCGStatHelper : LBStatHelper
    {
        internal HCGStatHelper()
        {
        }

        public void DoInit()
        {
            TrackedEvents.Add("HCGStat init");
        }
    }
}
