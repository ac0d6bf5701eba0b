// Part of the engine stand-in (not Unity API): the local user of Social; no sign-in service, so
// Authenticate answers false at once.
using System;

namespace UnityEngine.SocialPlatforms
{
    internal sealed class LocalUser : ILocalUser
    {
        public void Authenticate(Action<bool> callback)
        {
            if (callback != null)
            {
                callback(false);
            }
        }
    }
}
