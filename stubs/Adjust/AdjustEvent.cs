// Stand-in for com.adjust.sdk.AdjustEvent (Adjust SDK for Unity): the event token, revenue and transaction id, kept.

namespace com.adjust.sdk
{
    public class AdjustEvent
    {
        internal readonly string EventToken;
        internal double Revenue;
        internal string Currency;
        internal string TransactionId;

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
    }
}
