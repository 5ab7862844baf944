/*
 * Serializable hard currency shop entry with packages, description and unique item.
 */
using UnityEngine;

[System.Serializable]
public class LotteryHardCurrencyShopData {
    public uint Id;
    public int Packages;
    public double HardCurrency;
    public string Description;
    public string UniqueItem;
}
