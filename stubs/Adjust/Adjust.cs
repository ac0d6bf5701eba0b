// Stand-in for com.adjust.sdk.Adjust (Adjust SDK for Unity): keeps started/enabled; an event tracked while started
// and enabled goes to TrackedEvents.All as "Adjust event <token>[ revenue <amount> <currency>][ transaction <id>]
// [ key=value,...]" (the last part: its callback parameters).
using System.Globalization;
using UnityEngine;

namespace com.adjust.sdk
{
    public class Adjust : MonoBehaviour
    {
        internal static AdjustConfig Config;
        internal static bool Enabled = true;

        public static void start(AdjustConfig adjustConfig)
        {
            Config = adjustConfig;
        }

        public static void trackEvent(AdjustEvent adjustEvent)
        {
            if (Config == null || !Enabled || adjustEvent == null)
            {
                return;
            }
            string line = "Adjust event " + adjustEvent.EventToken;
            if (adjustEvent.Currency != null)
            {
                line += " revenue " + adjustEvent.Revenue.ToString(CultureInfo.InvariantCulture) + " " + adjustEvent.Currency;
            }
            if (adjustEvent.TransactionId != null)
            {
                line += " transaction " + adjustEvent.TransactionId;
            }
            if (adjustEvent.CallbackParameters.Count > 0)
            {
                line += " " + string.Join(",", adjustEvent.CallbackParameters);
            }
            global::TrackedEvents.Add(line);
        }

        public static void setEnabled(bool enabled)
        {
            Enabled = enabled;
        }
    }
}
