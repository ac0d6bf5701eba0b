// Stand-in for com.adjust.sdk.purchase.AdjustPurchase (Adjust purchase SDK): Init keeps the configuration;
// VerifyPurchaseAndroid asks for a receipt's verification and answers at once, as the SDK's native side does, with
// a verification JSON handed to the callback as the project's ADJPVerificationInfo (built from that JSON, as the
// SDK's GetNativeVerificationInfo does). A purchase passes only when the store stand-in (NativeStore) was paid
// for it; otherwise it is not verified. Without Init nothing is verified and no answer comes.
// The callback is an Action<ADJPVerificationInfo>; that class is the project's (src/com/adjust/sdk/purchase), so
// the stand-in takes it as a Delegate and builds its argument from the delegate's parameter type.
using System;
using UnityEngine;

namespace com.adjust.sdk.purchase
{
    public class AdjustPurchase : MonoBehaviour
    {
        internal static ADJPConfig Config;

        public static void Init(ADJPConfig config)
        {
            Config = config;
        }

        public static void VerifyPurchaseAndroid(string itemSku, string itemToken, string developerPayload, Delegate verificationInfoCallback)
        {
            global::Device.Record("AdjustPurchase verify " + itemSku + " " + itemToken);
            if (Config == null || verificationInfoCallback == null)
            {
                return;
            }
            bool paid = global::NativeStore.IsPaid(itemSku, itemToken);
            string json = "{\"" + ADJPUtils.KeyVerificationState + "\":\""
                + (paid ? "ADJPVerificationStatePassed" : "ADJPVerificationStateNotVerified")
                + "\",\"" + ADJPUtils.KeyStatusCode + "\":\"" + (paid ? 200 : 0)
                + "\",\"" + ADJPUtils.KeyMessage + "\":\"" + (paid ? "verified" : "not verified") + "\"}";
            Type infoType = verificationInfoCallback.Method.GetParameters()[0].ParameterType;
            verificationInfoCallback.DynamicInvoke(Activator.CreateInstance(infoType, json));
        }
    }
}
