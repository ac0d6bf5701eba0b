// Stand-in for mtShopEnterType (company analytics SDK: where the shop was entered from, sent with "iap" events).

public enum mtShopEnterType
{
    Enter_MainMenu = 0
}
