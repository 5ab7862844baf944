/*
 * Holds plain serializable records of game configuration: animals, gacha, bonuses, shop
 * progressions, start slots, tutorial steps and XP. Each type is a set of public fields with no
 * methods. The only computed values are the two read-only properties of AnimalsSettingsData, which
 * are derived from its card-count fields. Several fields carry initial values that apply whenever
 * a record is built by its constructor.
 */
using System;

/// <summary>
/// Marked Serializable so its public fields take part in serialization; the constructor is empty,
/// so field initializers supply every default value.
/// </summary>
[Serializable]
public class AnimalsSettingsData
{
	public AnimalsSettingsData()
	{
	}

    public int Id;
    public string Name;
    public string Description;
    public int SlotId;
    public int Weight;
    public string IconName;
    public string LotteryIconName;
    public string IngamePrefabName;
    public int NumCards;
    public int StartCardsNumber;
    public bool IsNewLevelGained;
    
    /// <summary>
    /// Sum of both card counts, recomputed on each read; for example NumCards 3 and
    /// StartCardsNumber 2 give 5.
    /// </summary>
    public int TotalCardsNumber { get { return NumCards + StartCardsNumber; } }
    
    /// <summary>
    /// True for any positive StartCardsNumber; zero or negative counts give false.
    /// </summary>
    public bool IsDefault { get { return StartCardsNumber > 0; } } // Whether you receive pet on level start or not
    private int _totalCardsNumber;
    public bool IsActivated;

    /// <summary>
    /// Starts at 1.0, like GachaBonusMultiplier below, until data assigns another value.
    /// </summary>
    public float ProfitBonusMultiplier = 1.0f;

	/// <summary>
	/// Defaults to "wood" for records whose data does not set a base id.
	/// </summary>
	public string AnimalBaseId = "wood";
	public float GachaBonusMultiplier = 1f;
}

[Serializable]
public class GachaBonusesSettingsData
{	
	public GachaBonusesSettingsData() 
	{ 
	}

	public int CardsNumber;
	public float SoftCurrencyProfitMultiplier;

	public string IconBGColor;
	public string CardBGColor;
	public string AnimalBaseId;
	public int CardsNumberDeprecated;
	public int CardsNumberCorrection;
}

[Serializable]
public class GachaSettingsData
{
	/// <summary>
	/// Defaults form two ranges, 0.1 to 0.2 each, one for soft currency and one for reset currency.
	/// </summary>
	public float SoftCurrencyMinMultyplier = 0.1f;
	public float SoftCurrencyMaxMultyplier = 0.2f;

	public float ResetCurrencyMinMultyplier = 0.1f;
	public float ResetCurrencyMaxMultyplier = 0.2f;

	/// <summary>
	/// Five unsigned entries by default: 4, 4, 9, 9 and 12.
	/// </summary>
	public uint[] PetLevelProgress = new uint[] { 4, 4, 9, 9, 12 };
}

[Serializable]
public class IngameBonusSettingsData
{
    public float ShortTermBonusDuration;

    public float StartLongTermBonusDuration;
    public float AdditionalLongTermBonusDuration;

    public float MaxLongTermBonusDuration;

    public float LongTermBonusMultiplier;
    public float ShortTermBonusMultiplier;
    public float ShortTimeBonusProfitTimeMultiplier;
}

[Serializable]
public class LotterySoftCurrencyShopProgressionData
{
	public LotterySoftCurrencyShopProgressionData()
	{
	}

	public double Multiplier;
	public double PowerMultiplier;
}

[Serializable]
public class ResetCurrencyProgressionData
{
	public ResetCurrencyProgressionData()
	{
	}

	public double Multiplier;
	public double Exp;
	public double DenominatorExp;
	public float Intersent;
}

[Serializable]
public class ResetShopProgressionData
{
	public ResetShopProgressionData()
	{
	}

	public uint SlotId;

	public double Multiplier;
	public double Base;
	public double PowerStart;
	public double PowerStep;
	public double BonusMultiplier;
}

[Serializable]
public class ShopBonusesData
{
	public ShopBonusesData ()
	{
	}

	public int Id;
    public string Type;
    public bool AffectsAll;
    public int SlotId;
    public string Description;
    public int AdditionalUnits;
    public double SoftCost;
    public double HardCost;
    public double ResetCost;
    public double TimeRewind;
    public bool GetResetCurrency;
    public bool used;
	public int Weight;

	/// <summary>
	/// These three multipliers and ResetMultiplier start at 1, and BigSoftCost starts at zero
	/// through an implicit conversion from the int literal 0 to Big.BigDouble.
	/// </summary>
	public float ProfitMultiplier = 1.0f;
	public float IncomeTimeMultiplier = 1.0f;
	public float UnitCostMultiplier = 1.0f;
	public Big.BigDouble BigSoftCost = 0;
	public float ResetMultiplier = 1f;
}

[Serializable]
public class ShopInAppBonusesData
{
    public uint Id;
    public string Description;
    public double HardCurrency;
    public float Price;
    public string Bundle;
    public string StoreId;
}

[Serializable]
public class NextUnitCostProgression
{
	public uint SlotId;
	public double InitialCost;
	public double Multiplier;
}

[Serializable]
public class SoftCurrencyShopProgressionData
{
	public SoftCurrencyShopProgressionData()
	{
	}

	public uint SlotId;

	public double Multiplier;
	public double Base;
	public double PowerStart;
	public double PowerStep;
	public double BonusMultiplier;
}

[Serializable]
public class SoftShopExceptionsData
{
	public SoftShopExceptionsData ()
	{
	}

	public uint SlotId;
	public uint BonusId;

	public double Multiplier;
	public double Base;
	public double Power;
	public string Type;

	public double BonusMultiplier;
}

[Serializable]
public class StartSlotData
{
	/// <summary>
	/// No initializers here, so every numeric field is zero and Automation is false until data sets
	/// them.
	/// </summary>
	public uint SlotId;
	public float StartProductionTime;
	public double StartIncomeMultiplier;
	public double ActivationCost;
	public bool Automation;
	public float TimeBonusMultiplier;
	public float ProfitBonusMultiplier;
	public float UnitCostBonusMultiplier;
}

[Serializable]
public class TutorialSettingsData
{
	public TutorialSettingsData()
	{
	}

    public int StepId;
    public string Description;
    public string PointedObjeectName;
    public bool ShowCompleteAnimation;
    public bool HideHandOnTap;
    public string HandAnimation;
}

[Serializable]
public class UnitNuberBonusData
{
    public UnitNuberBonusData()
    {
    }

    public int SlotId;
    public int UnitsNumber;
    public float TimeBonusMultiplier;
    public float ProfitBonusMultiplier;
    public string Description;
}

[Serializable]
public class XPSettingsData
{
    /// <summary>
    /// Pair of unsigned bounds; with no initializers both start at zero.
    /// </summary>
    public uint MinTapsFoeXP;
    public uint MaxTapsForXP;
}
