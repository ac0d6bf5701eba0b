// Stand-in for UnityEngine.SerializeField (Unity engine): marks a private field as serialized (copied by
// Instantiate, written by JsonUtility).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
