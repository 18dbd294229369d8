// Stand-in for the phone's store, which cannot run here. It answers unpaid, restores nothing that
// was not bought from it and reports no price. Only a test's own call (AnswerPaid) makes it answer paid.
using System;
using System.Collections.Generic;

namespace Billing
{
    public static class Store
    {
        private static bool answerPaid;
        private static readonly List<string> owned = new List<string>();

        /// <summary>For the tests only.</summary>
        public static void AnswerPaid(bool paid)
        {
            answerPaid = paid;
            owned.Clear();
        }

        public static string GetPrice(string productId) { return null; }

        public static void Purchase(string productId, Action<bool> onResult)
        {
            if (answerPaid && !owned.Contains(productId)) owned.Add(productId);
            onResult(answerPaid);
        }

        public static void Restore(string productId, Action<bool> onResult)
        {
            onResult(owned.Contains(productId));
        }
    }
}
