// Stand-in for com.adjust.sdk.AdjustEvent (Adjust SDK for Unity): the event token, revenue, transaction id and
// callback parameters, kept.
using System.Collections.Generic;

namespace com.adjust.sdk
{
    public class AdjustEvent
    {
        internal readonly string EventToken;
        internal double Revenue;
        internal string Currency;
        internal string TransactionId;
        internal readonly List<string> CallbackParameters = new List<string>();

        public AdjustEvent(string eventToken)
        {
            EventToken = eventToken;
        }

        public void setRevenue(double amount, string currency)
        {
            Revenue = amount;
            Currency = currency;
        }

        public void setTransactionId(string transactionId)
        {
            TransactionId = transactionId;
        }

        public void addCallbackParameter(string key, string value)
        {
            CallbackParameters.Add(key + "=" + value);
        }
    }
}
