// Stand-in for UnityEngine.SocialPlatforms.ILocalUser (Unity engine): the signed-in user of the social service.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
    }
}
