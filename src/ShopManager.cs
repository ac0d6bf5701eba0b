/*
 * Handles in-app purchases. RequestPurchase maps a store key to a tracking type, records the
 * source and type in statics, installs a completion callback on IapManager and starts the
 * purchase. The callback tracks the result. On success or a repeated purchase it calls
 * OnShopPurchaseSuccess, which grants coins and the key's rewards. OnBuyAds turns ads off in saved
 * data, in open windows and in the ad and promotion views.
 */
using UnityEngine;
using LIBIISTAT;

//商城系统
public class ShopManager : MonoBehaviour {

    //恢复内购的传入tag
    public const int RESTORE_TAG = 9001;
    public const int PURCHASED_TAG = 9002;

    /// <summary>
    /// The last request's source and type, kept for OnShopPurchaseFail; -1 until the first request.
    /// </summary>
    private static int savedIapSource = -1;
    private static int saveIapType = 0;
    
	//购买去广告，普通处理
	public static void OnBuyAds()
	{
		GameData.SetNoAds(true);

		// Window updates only happen when a UIManager exists, and each step checks its own target
		// for null.
		if(UIManager.Instance != null)
		{
			var main = UIManager.Instance.GetOpenWindow<UIMainMenu>(EUIName.MainMenu);
			if(main!= null)
			{
				main.Btn_NoAds.gameObject.SetActive(false);
			}

			var shop = UIManager.Instance.GetOpenWindow<UIShop>(EUIName.Shop);
			if(shop!=null)
			{
				shop.Root_NoAds.SetActive(false);
			}
		}

		WJUtils.RemoveAds();
		WJUtils.SetAdsRemoved(true);

		if(GameManager.Instance!=null)
		{
			GameManager.Instance.HideBannerAds();
		}
		if (CommonSceneManager.Instance != null)
		{
			CommonSceneManager.Instance.HideBannerAds();
		}
		
		if(CrossPromoView._instance != null)
		{
			CrossPromoView._instance.Hide(false);
		}
	}

    // 请求内购
    // @param   configKey : 内购key
    // @param   onSuccess : 购买成功后的回调
    public static void RequestPurchase(string configKey, int iapSource, System.Action onSuccess, Vector3? coinPos = null)
    {
        if (iapSource > 10000)
        {
            // Sources above 10000 keep only their remainder: 10023 becomes 23, while 10000 itself
            // passes unchanged.
            iapSource = iapSource % 10000;
        }
        savedIapSource = iapSource;

        StoreTemplate config = StoreTemplate.Tem(configKey);
        //1 remove ads, 2 Bundle499, 3 Bundle299, 4 AllinOneBundle699 ,5 AllinOneBundle499
        int iapType = 0;
        // Keys outside the five listed leave iapType at 0.
        switch (configKey)
        {
            case "NoAds": iapType = 1; break;
            case "Bundle499": iapType = 2; break;
            case "Bundle299": iapType = 3; break;
            case "AllinOneBundle699": iapType = 4; break;
            case "AllinOneBundle499": iapType = 5; break;
        }
        saveIapType = iapType;

        //统计
        RenveVanHelper.Track("iap", 1, iapSource, iapType);

        // The delegate is replaced on each request, so only the latest request's callback runs.
        IapManager.purchaseFinishDelegate = (string sku, IapManager.IapResult result) =>
        {
            if (result == IapManager.IapResult.Success || result == IapManager.IapResult.RepeatedPurchase ||
                result == IapManager.IapResult.IOSSandboxSuccess)
            {
                //无论购物车，还是商城购买，统计
                if (result == IapManager.IapResult.Success || result == IapManager.IapResult.IOSSandboxSuccess)
                {
                    IapManager.SkuInfo skuInfo = IapManager.GetSkuInfo(config.IapId);

                    float price = float.Parse(skuInfo.numericPrice);
                    string iso = skuInfo.currency;
                    string googleSkuId = skuInfo.identifier;
                    string productTag = config.key;
                    if (configKey != "VIP")
                    {
                        // The price is converted to whole cents with rounding, e.g. 4.99 becomes
                        // 499 and the revenue string "499.USD" for iso "USD"; the "VIP" key skips
                        // this tracking.
                        int payCent = System.Convert.ToInt32(System.Convert.ToSingle(skuInfo.numericPrice) * 100);
                        string revenue = payCent.ToString() + "." + iso;

                        RenveVanHelper.Track("iap", 2, iapSource, iapType);
                        RenveVanHelper.Track("pay", iapSource, config.key, revenue);
                        LBStatHelper.Instance.TrackPaurchase(skuInfo.currency, payCent, config.key, new object[] { iapSource, config.key, revenue });
            }
                }
                else
                {
                    // A repeated purchase is tracked with result 3 and code 3, and is still
                    // granted below.
                    RenveVanHelper.Track("iap", 3, iapSource, iapType, 3);
                }

        Debug.Log("购买回调" + result);
                OnShopPurchaseSuccess(config.key, coinPos);
                if (onSuccess != null)
                {
                    onSuccess();
                }
                // Clearing onSuccess stops a second callback for the same request from running it
                // again.
                onSuccess = null;

                Debug.Log(string.Format("===IAP Callback: Buy {0} Success", configKey));
            }
            else
            {
                Debug.Log("购买失败" + result);
                // Cancellation is tracked with code 1 and other failures with code 2.
                if (result == IapManager.IapResult.UserCancelled)
                {
                    RenveVanHelper.Track("iap", 3, iapSource, iapType, 1);
                }
                else
                {
                    RenveVanHelper.Track("iap", 3, iapSource, iapType, 2);
                }
            }
        };

        IapManager.InAppPurchase(config.IapId);
    }
    
    

    // 内购成功后的操作
    public static void OnShopPurchaseSuccess(string key, Vector3? coinPos)
    {
        var temp = StoreTemplate.Tem(key);
        // Coins from the store template are granted first; bundles then also give 15000 more.
        if (temp.GetCoin > 0)
        {
            GameData.SetCoin(temp.GetCoin, coinPos, true);
        }

        switch (key)
        {
            case "NoAds":
                OnBuyAds();
                break;
            case "Bundle299":
            case "Bundle499":
            case "AllinOneBundle699":
            case "AllinOneBundle499":
                // Every bundle also removes ads, adds three skins and three tourists, and closes
                // the shop and sale bundle windows if they are open.
                GameData.SetBuyBundle();
                OnBuyAds();
                GameData.SetCoin(15000, null, true);
                
                SkinManager.Instance.AddSkin("skin2");
                SkinManager.Instance.AddSkin("skin13");
                SkinManager.Instance.AddSkin("skin17");
                MuseumDataManager.Instance.AddTourist("tourist14");
                MuseumDataManager.Instance.AddTourist("tourist7");
                MuseumDataManager.Instance.AddTourist("tourist1");
                
                if (UIManager.Instance != null)
                {
                    var shop = UIManager.Instance.GetOpenWindow<UIShop>(EUIName.Shop);
                    if (shop != null)
                    {
                        shop.Close();
                    }
                    var saleBundle = UIManager.Instance.GetOpenWindow<UISaleBundle>(EUIName.SaleBundle);
                    if (saleBundle != null)
                    {
                        saleBundle.Close();
                    }
                }
                break;
        }
    }

    public static void OnShopPurchaseFail(string result)
    {
        // Uses the source and type saved by the last RequestPurchase.
        RenveVanHelper.Track("iap", 3, savedIapSource, saveIapType, result);
        Debug.Log("=== IAP Callback: Fail " + result);
    }
}
