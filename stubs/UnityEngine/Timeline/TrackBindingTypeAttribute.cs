// Stand-in for UnityEngine.Timeline.TrackBindingTypeAttribute (Unity Timeline): names the type of object a
// track drives (PlayableDirector.GetGenericBinding gives that component of the bound object).
using System;

namespace UnityEngine.Timeline
{
    [AttributeUsage(AttributeTargets.Class)]
    public class TrackBindingTypeAttribute : Attribute
    {
        internal readonly Type type;

        public TrackBindingTypeAttribute(Type type)
        {
            this.type = type;
        }
    }
}
