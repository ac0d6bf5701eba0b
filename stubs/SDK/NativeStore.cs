// Stand-in for the company SDK's native store (App Store / Google Play billing behind IapManager). It answers
// as the native side does, with an Iap_Native_Callback string ("action##@##result##@##sku[##@##token]") sent to
// the __IAP_MANAGER__ object: a purchase is UNPAID (the user cancelled); offline the billing service is not
// reached and WJUtils.OnIapFail is raised instead; a restore answers a paid PurchaseFinished for each purchase this
// store was paid for, then RestoreFinished, one answer a frame (the game reads each before the next comes).
// Requests and finished transactions are recorded in Device.Calls.
// Driving call (tests only, not vendor API): PayNext() makes the next purchase a paid one, whose token the
// Adjust purchase stand-in then verifies as passed. Nothing in src, the host or a setting calls it.
using System.Collections.Generic;
using UnityEngine;

public static class NativeStore
{
    private const string Separator = "##@##";
    private const int PurchaseFinished = 12110;
    private const int RestoreFinished = 12900;
    private const int Success = 0;
    private const int UserCancelled = 100;

    private static bool s_PayNext;
    private static int s_Transactions;
    private static readonly Dictionary<string, string> s_PaidTokens = new Dictionary<string, string>();
    private static readonly Queue<string> s_RestoreAnswers = new Queue<string>();

    static NativeStore()
    {
        Engine.Ticked += AnswerRestore;
    }

    public static void Purchase(string sku)
    {
        Device.Record("Store Purchase " + sku);
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            WJUtils.RaiseIapFail("BillingServiceUnavailable");
            return;
        }
        if (!s_PayNext)
        {
            Answer(PurchaseFinished + Separator + UserCancelled + Separator + sku);
            return;
        }
        s_PayNext = false;
        string token = "transaction" + (++s_Transactions);
        s_PaidTokens[token] = sku;
        Answer(PurchaseFinished + Separator + Success + Separator + sku + Separator + token);
    }

    public static void Restore()
    {
        Device.Record("Store Restore");
        foreach (KeyValuePair<string, string> paid in s_PaidTokens)
        {
            s_RestoreAnswers.Enqueue(PurchaseFinished + Separator + Success + Separator + paid.Value + Separator + paid.Key);
        }
        s_RestoreAnswers.Enqueue(RestoreFinished + Separator + (s_PaidTokens.Count > 0 ? Success : UserCancelled) + Separator);
    }

    private static void AnswerRestore(float deltaTime)
    {
        if (s_RestoreAnswers.Count > 0)
        {
            Answer(s_RestoreAnswers.Dequeue());
        }
    }

    public static void FinishTransaction(string sku)
    {
        Device.Record("Store FinishTransaction " + sku);
    }

    /// <summary>Driving call for tests: the next purchase asked for is paid.</summary>
    public static void PayNext()
    {
        s_PayNext = true;
    }

    // True for the token of a purchase this store was paid for (the Adjust purchase stand-in verifies with it).
    internal static bool IsPaid(string sku, string token)
    {
        string paidSku;
        return token != null && s_PaidTokens.TryGetValue(token, out paidSku) && paidSku == sku;
    }

    internal static void Reset()
    {
        s_PayNext = false;
        s_Transactions = 0;
        s_PaidTokens.Clear();
        s_RestoreAnswers.Clear();
    }

    private static void Answer(string message)
    {
        GameObject receiver = GameObject.Find("__IAP_MANAGER__");
        if (receiver != null)
        {
            receiver.SendMessageInternal("Iap_Native_Callback", message);
        }
    }
}
