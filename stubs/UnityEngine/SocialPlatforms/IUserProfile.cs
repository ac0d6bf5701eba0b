// Stand-in for UnityEngine.SocialPlatforms.IUserProfile (Unity engine): a user of the social service.
namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
    }
}
