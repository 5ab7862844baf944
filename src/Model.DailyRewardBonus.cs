/*
 * Daily reward payload whose multipliers default to 1 and gift animal id to -1 unless they are
 * assigned.
 */
using UnityEngine;

public class DailyRewardBonus {
  public double HardCurrency;
  public int Packages;
  public float TimeRewind;
  public int AnimalCards;
  public AnimalsSettingsData AnimalData;
  public bool AnimalOffer;
  public float PermanentProfitMultiplier;
  public float ResetMultyplier = 1f;
  public float SoftMultyplier = 1f;
  public int GiftAnimalId = -1;
}
