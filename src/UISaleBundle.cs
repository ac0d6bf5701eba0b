/*
 * Sale bundle offer window: it hides cross ads while open, fills in the two price labels, and
 * requests the bundle purchase, whose callback returns to the main menu with a floating tip.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISaleBundle : UIWindowBase
{
    public Text Label_PriceDefault;
    public Text Label_PriceSale;

    void Start()
    {
        UIManager.CancleCrossAds();
        // Records that the offer was shown.
        RenveVanHelper.Track("iap", 0, 3);
        Label_PriceDefault.text = "＄6.99";
        Label_PriceSale.text = "＄4.99";
    }

    public override void Close()
    {
        base.Close();
        UIManager.ShowCrossAds();
    }

    public void ButtonEvent_Buy()
    {
        ShopManager.RequestPurchase("AllinOneBundle499",3,() => 
        {
            // After the purchase callback, the main menu is reopened and the localized tip "1058"
            // is shown.
            UIManager.Instance.ReturnMainMenu(() => { UIManager.Instance.OpenWindow<UIMainMenu>(EUIName.MainMenu);UIManager.Instance.CreatFloatingTips(LocalizationSetting.Instance.GetString("1058")); });
        });
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }
    public void ButtonEvent_Close()
    {
        Close();
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);

        // Closing the offer also shows an interstitial ad.
        AdsManager.ShowInsertAds(AdsManager.EInserType.SaleBundleNoThanks);
    }
}
