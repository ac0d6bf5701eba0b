// Stand-in for UnityEngine.AndroidJavaObject (Unity's bridge to the native Java helpers; filed with the company SDK):
// calls are recorded in Device.Calls; com.torvilor.modu.ModuHelper refuses (no id-auth, no write-off, auth fails).

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal const string ModuHelper = "com.torvilor.modu.ModuHelper";

        internal readonly string ClassName;

        internal AndroidJavaObject(string className)
        {
            ClassName = className;
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            Record(methodName, args);
            return default(ReturnType);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Record(methodName, args);
            if (ClassName == ModuHelper && methodName == "doIdAuth")
            {
                global::Device.SendToAntiAddictSystem("IdAuthFailed");
            }
        }

        private void Record(string methodName, object[] args)
        {
            string line = "AndroidJava " + ClassName + "." + methodName;
            string joined = global::RenveVanHelper.JoinArgs(args);
            if (joined.Length > 0)
            {
                line += " " + joined;
            }
            global::Device.Record(line);
        }
    }
}
