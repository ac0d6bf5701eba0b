// Stand-in for GooglePlayGames.BasicApi.ResponseStatus (Google Play Games plugin): positive values are successes,
// negative ones errors.

namespace GooglePlayGames.BasicApi
{
    public enum ResponseStatus
    {
    }
}
