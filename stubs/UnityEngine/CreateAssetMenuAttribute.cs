// Stand-in for UnityEngine.CreateAssetMenuAttribute (Unity engine): an editor "Create" menu entry; no effect here.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public CreateAssetMenuAttribute()
        {
        }

        public string menuName { get; set; }
    }
}
