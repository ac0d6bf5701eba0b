// Stand-in for GooglePlayGames.BasicApi.ResponseStatus (Google Play Games plugin): positive values are successes,
// negative ones errors.

namespace GooglePlayGames.BasicApi
{
    public enum ResponseStatus
    {
        Success = 1,
        SuccessWithStale = 2,
        LicenseCheckFailed = -1,
        InternalError = -2,
        NotAuthorized = -3,
        VersionUpdateRequired = -4,
        Timeout = -5
    }
}
