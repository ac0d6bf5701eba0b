// Stand-in for com.adjust.sdk.purchase.AdjustPurchase (Adjust purchase SDK): Init keeps the configuration.
// Purchase verification is not here yet (it joins the store stand-in later).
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
    }
}
