// Stand-in for UnityEngine.ExposedReference<T> (Unity engine; UnityEngine.Playables here, as the callers
// see it): a reference a timeline asset holds to an object of the scene, resolved through the director.
// Data: exposedName (looked up in the director's exposed references) and defaultValue (used otherwise);
// a GameObject value gives its T component.
using System;

namespace UnityEngine.Playables
{
    [Serializable]
    public struct ExposedReference<T> where T : Object
    {
        [SerializeField]
        internal string exposedName;

        [SerializeField]
        internal Object defaultValue;

        public T Resolve(IExposedPropertyTable resolver)
        {
            PlayableDirector director = resolver as PlayableDirector;
            Object value;
            if (director != null && !string.IsNullOrEmpty(exposedName)
                && director.TryGetReferenceValue(exposedName, out value))
            {
                return As(value);
            }
            return As(defaultValue);
        }

        /// <summary>The value as a T; for a component type, that component of a GameObject value.</summary>
        private static T As(Object value)
        {
            T result = value as T;
            if (result != null)
            {
                return result;
            }
            GameObject go = value as GameObject;
            if (go != null && typeof(Component).IsAssignableFrom(typeof(T)))
            {
                return go.GetComponent(typeof(T)) as T;
            }
            return null;
        }
    }
}
