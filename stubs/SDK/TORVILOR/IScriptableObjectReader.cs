// Stand-in for TORVILOR.IScriptableObjectReader<TReader, TAsset> (company SDK, a class despite its name): one shared
// settings asset per reader, made on first use.
using System;

namespace TORVILOR
{
    public class IScriptableObjectReader<TReader, TAsset> where TAsset : UnityEngine.ScriptableObject
    {
        private static TAsset s_Asset;

        public static TAsset ScriptableObject
        {
            get
            {
                if (s_Asset == null)
                {
                    s_Asset = (TAsset)Activator.CreateInstance(typeof(TAsset), true);
                }
                return s_Asset;
            }
        }
    }
}
