// Stand-in for FacebookEventHelper (company SDK wrapper of the Facebook app events): each event goes to TrackedEvents.All.

public static class FacebookEventHelper
{
    public static void TrackAppActivateEvent()
    {
        TrackedEvents.Add("Facebook activateApp");
    }
}
