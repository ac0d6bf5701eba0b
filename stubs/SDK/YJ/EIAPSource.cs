// Stand-in for YJ.EIAPSource (company SDK purchase sources: the numbers ShopManager.RequestPurchase receives).

namespace YJ
{
    public enum EIAPSource
    {
    }
}
