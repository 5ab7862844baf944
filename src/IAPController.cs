using System.Collections.Generic;
using Localization;
using UnityEngine.Purchasing;

/// <summary>
/// The game's side of in-app purchases: starts the store with the products of the hot offers and
/// gives their prices; until the store has answered, the price is a localized text.
/// </summary>
public class IAPController
{
    public enum IAPItem
    {
        SubscriptionOffer
    }

    private static readonly string PRICE_LOADING_KEY = "05_Shop.Price.Loading";

    public static void Init(List<ShopInAppBonusesData> offers)
    {
        var prices = new Dictionary<string, float>();
        foreach (var offer in offers)
            prices[offer.StoreId] = offer.Price;
        Store.Initialize(prices);
    }

    public static bool IsInitialized()
    {
        return Store.IsInitialized;
    }

    public static string GetLocalizedPrice(string storeId)
    {
        if (!IsInitialized())
            return LocalizationManager.Instance.GetLocalizedValue(PRICE_LOADING_KEY);
        return Store.GetLocalizedPrice(storeId);
    }
}
