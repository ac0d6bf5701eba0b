/*
 * Bridges in-app purchases between native store code and the game. Init creates a persistent
 * manager whose Awake sets the cached remote plist path, then loads the SKU table from a bundled
 * plist. Native code answers through Iap_Native_Callback with "##@##"-separated messages: a sync
 * message refreshes prices from the cached plist, and a successful purchase goes to Adjust receipt
 * verification, whose coroutine reports the result and finishes the transaction. curSkuId,
 * curTransactionId and restoreAction are static state for the operation in flight, so one purchase
 * or restore is tracked at a time.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

using com.adjust.sdk.purchase;

public class IapManager : MonoBehaviour
{    
    /// <summary>
    /// Called for the next purchase result and then cleared by OnPurchaseResult, so it has to be
    /// set again before each purchase.
    /// </summary>
    public static PurchaseFinishDelegate purchaseFinishDelegate = null;
    /// <summary>
    /// Called for restore results and, unlike purchaseFinishDelegate, kept after each call.
    /// </summary>
    public static PurchaseFinishDelegate restoreFinishDelegate = null;        
    public static bool syncFinished = false;    
    
    //iOS 的 Sku 信息从 StreamingAssets 读，
    //Android 的信息从 OBB 中读
    private static readonly string localIapFile = "store/productInfo.plist";
    //运营后台修改的 Sku 信息会 PUSH 到设备
    private static string remoteIapFile = string.Empty;

    //本地记录购买状态的前缀
    private static readonly string iapKeyPrefix = "iap_";

    private static readonly string emptyReceiptErrorMsg = "Error code = in_app_arr_empty";
    private static readonly string iosSandboxReceiptErrorMsg = "Error code = 21007";

    public static IapManager instance = null;
    public static SDKType employedSdkType = SDKType.Adjust;
    /// <summary>
    /// Keyed by product ID; ReadLocalIapInfo rebuilds it from scratch and ReadRemoteIapInfo updates
    /// or adds entries in place.
    /// </summary>
    public static Dictionary<string, SkuInfo> skuInfoDict = new Dictionary<string, SkuInfo>();

    /// <summary>
    /// Overwritten by each purchase or restore message and read later by verification,
    /// OnPurchaseResult and FinishTransaction, so a second message arriving before verification
    /// ends replaces the SKU they use.
    /// </summary>
    public static string curSkuId = null;
    public static string curTransactionId = null;

    //本次执行的是否是恢复操作
    public static bool restoreAction = false;

    public void Awake()
    {
        // Awake runs inside AddComponent during Init, so remoteIapFile is empty until Init has
        // created the instance.
        remoteIapFile = WJUtils.GetCachesFolderPath(string.Empty) + "store/productInfo.plist";
    }

    public static void Init(SDKType sdkType = SDKType.Adjust)
    {
        // Only the first call creates the object and records sdkType; later calls keep the first
        // SDK type but still reload the local SKU table.
        if (instance == null)
        {
            employedSdkType = sdkType;

            instance = new GameObject("__IAP_MANAGER__").AddComponent<IapManager>();
            // Keeps the manager, and the coroutines it hosts, alive across scene loads.
            DontDestroyOnLoad(instance.gameObject);
        }
        

        Debug.Log("IapManager Init - Instance Creation Finished.");
        SyncIapInfo();
        Debug.Log("IapManager Init - All Finished.");
    }

    public void Iap_Native_Callback(string param)
    {
        // Expected layout is action##@##result##@##sku##@##transactionId, and which fields after
        // the action are read depends on its code.
        string[] paramBroken = param.Split(IAP_ACTION_MESSAGE_SEPARATOR, StringSplitOptions.None);
        if (paramBroken.Length < 2)
        {
            //参数错误。抛弃
            return;
        }
        Debug.Log("IAP_NATIVE_CALLBACK : PARAM : " + param);
        // int.Parse throws FormatException if the action field is not a number.
        int action = int.Parse(paramBroken[0]);

        if (action == (int)IapCallbackAction.SyncFinished)
        {
            //总是会从文档目录读取同步后的 plist 刷新内存中的信息
            ReadRemoteIapInfo();
        }
        else if (action == (int)IapCallbackAction.PurchaseFinished)
        {
            int result = int.Parse(paramBroken[1]);
            curSkuId = paramBroken[2];

            if (result == (int)IapResult.Success)
            {
                //购买成功后等待收据验证结果（OnAdjustReceiptVerificationResult）再回调并记录购买状态
                Debug.Log("Purchase Finished, Waiting for Receipt Verification : " + curSkuId);
                // The transaction ID is read only on this success path and is later passed to the
                // purchase tracking event and used for the current transaction.
                curTransactionId = paramBroken[3];
                AdjustPurchase.VerifyPurchaseAndroid(curSkuId, curTransactionId, string.Empty, OnAdjustReceiptVerificationResult);
            }
            else if (result == (int)IapResult.UserCancelled || result == (int)IapResult.Other)
            {
                OnPurchaseResult((IapResult)result);
            }
        }
        else if (action == (int)IapCallbackAction.RestoreFinished)
        {
            int.Parse(paramBroken[1]);
            // Restore messages only record the SKU; no delegate is called from this branch.
            curSkuId = paramBroken[2];
        }
    }

    public static void SyncIapInfo()
    {
        ReadLocalIapInfo();
    }

    private static void ReadLocalIapInfo()
    {
        // Clearing first drops remote-only SKUs and remote prices, so they return only after the
        // next SyncFinished message.
        skuInfoDict.Clear();
        string iapFileContent = WJUtils.ReadStreamingAssetsFileAllText(localIapFile);
        // The bundled plist must be a top-level array of dictionaries with string productID,
        // productType and productPrice, or the casts and lookups below throw.
        List<object> list = (List<object>)PlistCS.Plist.readPlist(Encoding.UTF8.GetBytes(iapFileContent));

        foreach (object item in list)
        {
            Dictionary<string, object>_item = item as Dictionary<string, object>;
            SkuInfo sku = new SkuInfo();
            sku.identifier = (string)_item["productID"];
            sku.valid = true;
            sku.name = string.Empty;
            sku.description = string.Empty;

            string productType = (string)_item["productType"];
            // productType "1" means consumable, "3" subscription, and any other value
            // non-consumable.
            if (productType == "1")
            {
                sku.skuType = SkuType.Consumable;
            }
            else if (productType == "3")
            {
                sku.skuType = SkuType.Subscription;
            }
            else
            {
                sku.skuType = SkuType.NonConsumable;
            }
            sku.fullPrice = (string)_item["productPrice"];
                        
            // Currency is taken from the first character only: a leading "￥" means CNY, anything
            // else USD.
            if (sku.fullPrice.StartsWith("￥"))
            {
                sku.currency = "CNY";
            }
            else
            {
                sku.currency = "USD";
            }

            // Skips leading non-digit characters: "￥6.00" stops at index 1 and yields "6.00",
            // while a price with no digit yields an empty string.
            int startCopyIndex = 0;
            foreach(char c in sku.fullPrice)
            {
                if(c >= '0' && c <= '9')
                {
                    break;
                }
                else
                {
                    startCopyIndex++;
                }
            }

            sku.numericPrice = sku.fullPrice.Substring(startCopyIndex);

            // Add throws ArgumentException on a duplicate productID.
            skuInfoDict.Add(sku.identifier, sku);
        }
    }

    //从 plist 文件中刷新从 App Store 中追加的信息
    private static void ReadRemoteIapInfo()
    {
        // When the cached file is missing, the table keeps its current validity flags and prices.
        if (!File.Exists(remoteIapFile))
        {
            Debug.LogError("Native Side Failed to Sync Iap Info from Server.");
            return;
        }

        Debug.Log("IapManager Read Remote Iap Info");

        //将本地的数据修改为无效数据
        foreach(KeyValuePair<string, SkuInfo> item in skuInfoDict)
        {
            item.Value.valid = false;
        }

        List<object> list = (List<object>)PlistCS.Plist.readPlist(remoteIapFile);

        foreach (object item in list)
        {
            Dictionary<string, object> _item = item as Dictionary<string, object>;
            string productID = (string)_item["productID"];
            if (skuInfoDict.ContainsKey(productID))
            {
                skuInfoDict[productID].valid = true;
                // ToString accepts either a numeric or a string plist value; for numbers the text
                // follows the current culture.
                skuInfoDict[productID].numericPrice = _item["productPriceNumber"].ToString();
                skuInfoDict[productID].currency = (string)_item["productCurrencyCode"];
                skuInfoDict[productID].fullPrice = (string)_item["productPrice"];

                Debug.Log("Remote SKU Info : " + productID + ", Price : " + skuInfoDict[productID].numericPrice + ", Currency : " + skuInfoDict[productID].currency);

                if (_item.ContainsKey("productName"))
                {
                    skuInfoDict[productID].name = (string)_item["productName"];
                }
                if (_item.ContainsKey("productDescription"))
                {
                    skuInfoDict[productID].description = (string)_item["productDescription"];
                }
            }
            else
            {
                Debug.LogError("SKU Found in Server but not in Local productInfo.plist");
                // A remote-only SKU is added as valid, but its skuType keeps the default 0, which
                // matches no SkuType member, so OnPurchaseResult never records it as
                // non-consumable.
                SkuInfo newSku = new SkuInfo();
                newSku.identifier = productID;
                newSku.valid = true;
                newSku.numericPrice = _item["productPriceNumber"].ToString();
                newSku.currency = (string)_item["productCurrencyCode"];
                newSku.fullPrice = (string)_item["productPrice"];

                if (_item.ContainsKey("productName"))
                {
                    newSku.name = (string)_item["productName"];
                }
                if (_item.ContainsKey("productDescription"))
                {
                    newSku.description = (string)_item["productDescription"];
                }

                skuInfoDict.Add(productID, newSku);
            }
        }
    }

    public static SkuInfo GetSkuInfo(string sku)
    {
        // Unknown SKUs return null after an error log, so callers must check the result.
        if (skuInfoDict.ContainsKey(sku))
        {
            return skuInfoDict[sku];
        }
        else
        {
            Debug.LogError("Sku " + sku + "is Not Found! Please Check Your productInfo.plist file!");
            return null;
        }
    }

    public static void InAppPurchase(string sku)
    {
        // restoreAction decides which delegate OnPurchaseResult calls.
        restoreAction = false;
        NativeStore.Purchase(sku);
    }

    public static void InAppRestore()
    {
        restoreAction = true;
        NativeStore.Restore();
    }

    //从 iOS 侧以及 Android 侧回调过来，归一化处理二者的数据
    public static void OnAdjustReceiptVerificationResult(ADJPVerificationInfo verificationInfo)
    {
        // Needs Init to have run, because the coroutine is hosted on instance.
        instance.StartCoroutine(instance.AdjustVerificationCallbackCoroutine(verificationInfo));
    }

    IEnumerator AdjustVerificationCallbackCoroutine(ADJPVerificationInfo verificationInfo)
    {
        // Waits one frame before handling the verification result.
        yield return null;
        Debug.Log("Verification info arrived to unity callback!");
        Debug.Log("Message: " + verificationInfo.Message);          
        Debug.Log("Status code: " + verificationInfo.StatusCode);       
        Debug.Log("Verification state: " + verificationInfo.VerificationState);

        if (verificationInfo.VerificationState == ADJPVerificationState.ADJPVerificationStatePassed)
        {
            Debug.Log("Adjust Receipt Validataion Success.");			
            OnPurchaseResult(IapResult.Success);

            double price = Convert.ToDouble(skuInfoDict[curSkuId].numericPrice);
            AdjustEventHelper.TrackPurchaseEvent(price, skuInfoDict[curSkuId].currency, curTransactionId);
            FinishTransaction();
        }
        else if (verificationInfo.VerificationState == ADJPVerificationState.ADJPVerificationStateFailed)
        {
            Debug.Log("Adjust Receipt Validation Failed. Invalid Receipt.");
            OnPurchaseResult(IapResult.InvalidReceipt);
            // Passed and Failed both finish the transaction; the Unknown and NotVerified branch
            // below reports Other without calling FinishTransaction.
            FinishTransaction();
        }
        else if (verificationInfo.VerificationState == ADJPVerificationState.ADJPVerificationStateUnknown || verificationInfo.VerificationState == ADJPVerificationState.ADJPVerificationStateNotVerified)
        {
            Debug.Log("Adjust Receipt Validation Failed. Unknown or Not Verified");
            OnPurchaseResult(IapResult.Other);
        }
    }

    static void OnPurchaseResult(IapResult result)
    {
        // The purchase delegate fires once and is cleared, while the restore delegate stays
        // registered for later restores.
        if (!restoreAction && purchaseFinishDelegate != null)
        {
            purchaseFinishDelegate(curSkuId, result);
            purchaseFinishDelegate = null;
        }
        else if (restoreAction && restoreFinishDelegate != null)
        {
            restoreFinishDelegate(curSkuId, result);
        }

        //iOS 在沙盒环境内购买时，有时候会报 21007 Sandbox Receipt 错误码，但是钱还是扣成功了。所以为了安全起见，iOS 侧会回调 SUCCESS。
        if(result == IapResult.Success || result == IapResult.RepeatedPurchase)
        {
            // Throws KeyNotFoundException when curSkuId is not in skuInfoDict.
            if (skuInfoDict[curSkuId].skuType == SkuType.NonConsumable)
            {
                Debug.Log("Record Non-Consumable Purchase Status.");
                string iapKey = iapKeyPrefix + curSkuId;
                // Ownership is stored as PlayerPrefs int "iap_" + sku = 1 and read by
                // IsSkuPuchased; consumables and subscriptions are never recorded.
                PlayerPrefs.SetInt(iapKey, 1);
            }
        }
    }

    public static void FinishTransaction()
    {
        // Uses curSkuId, so it has to run before another purchase message replaces it.
        NativeStore.FinishTransaction(curSkuId);
    }

    public static bool IsSkuPuchased(string sku)
    {
        string iapKey = iapKeyPrefix + sku;

        // Any value other than 1, including a missing key, counts as not purchased.
        return PlayerPrefs.GetInt(iapKey,0 ) == 1;
    }

    /// <summary>
    /// Must match the action numbers native code sends in the first message field.
    /// </summary>
    public enum IapCallbackAction
    {
        SyncFinished = 12100,
        PurchaseFinished = 12110,
        RestoreFinished = 12900
    }

    //Native回调代码
    public enum IapResult
    {
        Success = 0,
        RepeatedPurchase = 1,
        IOSSandboxSuccess = 2,
        UserCancelled = 100,
        InvalidReceipt = 200,
        InvalidSku = 300,
        Other = 400
    }

    /// <summary>
    /// Being a class, entries in skuInfoDict can be changed in place, as ReadRemoteIapInfo does
    /// through both the foreach and the indexer.
    /// </summary>
    public class SkuInfo
    {
        public string identifier;
        public bool valid;
        public SkuType skuType;

        public string numericPrice;
        public string currency;
        public string fullPrice;
        public string name;
        public string description;
    }

    public enum SkuType
    {
        Consumable = 100,
        NonConsumable = 200,
        Subscription = 300
    }

    public enum SDKType
    {
        Adjust = 1
    }

    public delegate void PurchaseFinishDelegate(string sku, IapResult result);

    /// <summary>
    /// Field separator for native callback messages, split with no entries removed.
    /// </summary>
    static readonly string[] IAP_ACTION_MESSAGE_SEPARATOR = new string[] { "##@##" };
    static readonly string[] OWNED_ENTITLEMENT_SEPARATOR = new string[] { "|||" };        
}
