// Stand-in for the platform's in-app purchase store (no store or billing service runs here): it
// starts with the products and prices the game gives it and answers their localized prices.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine.Purchasing
{
    public static class Store
    {
        static readonly Dictionary<string, float> _prices = new Dictionary<string, float>();

        public static bool IsInitialized { get; private set; }

        public static void Initialize(Dictionary<string, float> prices)
        {
            foreach (var p in prices) _prices[p.Key] = p.Value;
            IsInitialized = true;
        }

        public static string GetLocalizedPrice(string productId)
        {
            return "$" + _prices[productId].ToString("0.00", CultureInfo.InvariantCulture);
        }

        internal static void Reset() { _prices.Clear(); IsInitialized = false; }
    }
}
