// Stand-in for UnityEngine.Social (Unity engine): the platform's social service. There is none here, so
// the local user's sign-in answers false.
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public sealed class Social
    {
        private static readonly ILocalUser s_LocalUser = new LocalUser();

        private Social()
        {
        }

        public static ILocalUser localUser
        {
            get { return s_LocalUser; }
        }
    }
}
