// Plain stand-in for the app store's billing service, not the service: every purchase answers
// unpaid. Only a test's own call may set answerPaid; no start, setting or scene does.
using System;

namespace Billing
{
    public static class BillingService
    {
        public static bool answerPaid;

        public static void Purchase(string productId, Action<bool> onResult)
        {
            UnityEngine.Debug.Log("Purchase of " + productId + ": " + (answerPaid ? "paid" : "unpaid"));
            onResult(answerPaid);
        }
    }
}
