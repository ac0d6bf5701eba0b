// Stand-in for mtShopType (company analytics SDK: which shop item, sent with "iap" events; NoAds as ShopManager's iap type 1).

public enum mtShopType
{
    NoAds = 1
}
