// Stand-in for the app store's billing behind Unity IAP: nothing is paid unless a test's own call sets Paid; a paid purchase leaves a receipt.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class Billing
    {
        /// <summary>False here: every purchase fails unless a test's own code sets it.</summary>
        public static bool Paid { get; set; }

        /// <summary>The time (UTC) each product was last bought.</summary>
        internal static readonly Dictionary<string, DateTime> receipts = new Dictionary<string, DateTime>();

        public static bool Purchase(string productId)
        {
            if (Paid) receipts[productId] = DateTime.UtcNow;
            return Paid;
        }

        /// <summary>The receipt of the product's last purchase (its id and time), null when it was never bought.</summary>
        public static string Receipt(string productId)
        {
            return receipts.TryGetValue(productId, out DateTime time) ? productId + "@" + time.ToString("o") : null;
        }
    }
}
