// Stand-in for UnityEngine.ScriptableObject (Unity engine): the base of data assets (the game's settings
// and configs). Awake and OnEnable are sent when an asset is created or loaded.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        // For the resource loader: creates an asset of the type without sending messages; set its fields,
        // then call SendCreatedMessages().
        internal static ScriptableObject CreateForLoader(Type type)
        {
            return (ScriptableObject)Activator.CreateInstance(type, true);
        }

        // Sends Awake then OnEnable, as Unity does when an asset is created or loaded.
        internal void SendCreatedMessages()
        {
            MessageDispatch.Send(this, "Awake");
            if (!m_Destroyed)
            {
                MessageDispatch.Send(this, "OnEnable");
            }
        }
    }
}
