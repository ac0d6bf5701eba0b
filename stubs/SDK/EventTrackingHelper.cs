// Stand-in for EventTrackingHelper (company SDK, attribution events): each event goes to TrackedEvents.All.

public static class EventTrackingHelper
{
    public static void TrackEvent(string name)
    {
        TrackedEvents.Add("EventTracking " + name);
    }
}
