/*
 * Serializable row for one daily reward: hard currency, packages, time rewind, multipliers, animal
 * cards and gift animal.
 */
using UnityEngine;

[System.Serializable]
public class DailyRewardsTableData  {
    public int Id;
    public double HardCurrency;
    public int Packages;
    public float TimeRewind;
    public float ResetMultiplier;
    public float SoftMultiplier;
    public int AnimalCards;
    public float PermanentProfitsMultiplier;
    public bool AnimalOffer;
    public int GiftAnimalId;
}
