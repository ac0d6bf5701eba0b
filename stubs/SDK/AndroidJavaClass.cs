// Stand-in for UnityEngine.AndroidJavaClass (Unity's handle on a native Java class; filed with the company SDK).

namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
