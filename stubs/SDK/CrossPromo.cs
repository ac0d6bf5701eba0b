// Stand-in for the company SDK's cross-promotion ad view (a native view over the game, placed in viewport
// coordinates and pixels). Like the other ads it is ready only while the network is reachable and ads are not
// removed; showing and hiding set Device.CrossPromoVisible and are recorded in Device.Calls.
using System.Globalization;

public static class CrossPromo
{
    public static bool IsReady()
    {
        return WJUtils.IsNetworkAvailable() && !Device.AdsRemoved;
    }

    public static void Show(float x, float y, float width, float height, float rotation)
    {
        Device.Record(string.Format(CultureInfo.InvariantCulture, "CrossPromo Show {0},{1},{2},{3},{4}", x, y, width, height, rotation));
        Device.CrossPromoVisible = true;
    }

    public static void Hide()
    {
        Device.Record("CrossPromo Hide");
        Device.CrossPromoVisible = false;
    }

    public static void ShowFeedList(float x, float y, float width, float height, string titleFontColor)
    {
        Device.Record(string.Format(CultureInfo.InvariantCulture, "CrossPromo ShowFeedList {0},{1},{2},{3},{4}", x, y, width, height, titleFontColor));
    }

    public static void HideFeedList()
    {
        Device.Record("CrossPromo HideFeedList");
    }
}
