// Stand-in for MagicTavernHelper (company MagicTavern analytics SDK): init and app start go to TrackedEvents.All.

public static class MagicTavernHelper
{
    public static void Init(string appId, string appSecret)
    {
        TrackedEvents.Add("MagicTavern init " + appId);
    }

    public static void TriggerAppStartEvent()
    {
        TrackedEvents.Add("MagicTavern appStart");
    }
}
