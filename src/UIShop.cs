/*
 * Shop window that hides the bundle and no-ads offers the player already owns and asks ShopManager
 * to buy the chosen offer. Every close reopens the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using Torvilor;

public class UIShop : UIWindowBase
{
    //捆绑包
    public GameObject Root_Bundle;
    //去广告
    public GameObject Root_NoAds;

    public Text Label_BundlePrice;

    private void Start()
    {
        Root_Bundle.SetActive(!GameData.GetBuyBundle());
        Root_NoAds.SetActive(!GameData.GetNoAds());
        // The price is fixed text, not read from the store.
        Label_BundlePrice.text = "＄6.99";
    }

    public override void Close()
    {
        base.Close();
        UIManager.Instance.OpenWindow<UIMainMenu>(EUIName.MainMenu);
    }

    public void ButtonEvent_Close()
    {
        Close();
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
    }

    public void ButtonEvent_Package()
    {
        // The callback shows the localized tip 1058, and ShopManager decides when to invoke it.
        ShopManager.RequestPurchase("AllinOneBundle699", 2, ()=>
        {
            UIManager.Instance.CreatFloatingTips(LocalizationSetting.Instance.GetString("1058"));
        });
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
    }

    public void ButtonEvent_NoAds()
    {
        ShopManager.RequestPurchase("NoAds", 2, () =>
        {
            UIManager.Instance.CreatFloatingTips(LocalizationSetting.Instance.GetString("1058"));
        });
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
    }
}
