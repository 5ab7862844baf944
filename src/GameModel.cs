/*
 * Holds the game's state in public fields that views and other components read and write directly.
 * Awake copies the Config resource's JSON over the fields with FromJsonOverwrite, so a field the
 * JSON names is replaced and one it leaves out keeps its initializer. The properties and lookups
 * below compute from these fields on each call.
 */
using System.Collections.Generic;
using Big;
using thelab.mvc;
using UnityEngine;

/// <summary>
/// The game's state, read and set by the views. The settings lists are filled from the Config
/// resource when the model wakes; the rest starts at its defaults.
/// </summary>
public class GameModel : Model<Game>
{
    private readonly string CONFIG_RESOURCE_NAME = "Config";

    #region Settings

    public List<AnimalsSettingsData> AnimalsSettings;
    public List<GachaBonusesSettingsData> GachaBonusSettings;
    public List<LotteryRewardData> LotteryRewards;
    public List<LotteryHardCurrencyShopData> LotteryHardCurrencyShop;
    public LotterySoftCurrencyShopProgressionData LotterySoftCurrencyProgression;
    public List<ShopInAppBonusesData> HotOffers;
    public List<TutorialSettingsData> TutorialSettings;
    public IngameBonusSettingsData IngameBonusData;
    public List<SlotState> Slots;

    public double MinSoftCurrencyLotteryReward;
    public double MinResetCurrencyLotteryReward;
    public float PackageFromBoostChance;
    public double LevelUpHardCurrencyBonus;

    #endregion

    #region Balances

    /// <summary>
    /// The BigDouble fields start at zero through the implicit conversion from double, which leaves
    /// Mantissa and Exponent at 0; the + operator returns the other side unchanged for such a zero.
    /// </summary>
    public BigDouble SoftVale = 0;
    public double HardValue;
    public BigDouble ResetValue = 0;
    public int GachaPackages;
    public int CurrentGachaPackageBought;

    public BigDouble IdleIncomeSpeed = 0;
    public BigDouble CurrentResetCurrencyIncome = 0;
    public BigDouble ShortTimeBonusProfit = 0;

    #endregion

    #region Bonuses

    public float PermanentBonusMultiplier = 1f;
    public float AdditionalLongTermBoostMultiplier = 1f;
    public float LongTermBonusDuration;
    public double BaseResetBonusPersent;
    public double AdditionalResetBonusPersent;
    public BigDouble TotalResetBonusPersent = 0;
    public int CurrentResetNumber;
    public bool GuarantiedPackageFromAnyBoost;
    public bool IsPetCardGuarantied;

    #endregion

    #region Progress

    public int CurrentTutorialStep;
    public int CurrentCardLevelUpId;
    public int CurrentSlotActivationId;
    public int NumMaxActiveSlots;
    public int NumApplicationLaunces;
    public bool IsFirstRun;
    public bool IsLevelGained;
    public bool IsCurrentDailyRewardClaimed;
    public bool IsSubscriptionActive;
    public bool IsRestoreStarted;

    #endregion

    #region Modes

    public bool IsUIActive = true;
    public bool IsPopupDisplayed;
    public bool IsShopActive;
    public bool IsGachaActive;
    public bool IsEditModeActive;
    public bool IsResetSlotsModeActive;
    public bool IsShortTermBonusActive;
    public bool IsTimeRewindRewardedActive;

    #endregion

    /// <summary>
    /// Counted anew on each read with a pass over Slots, so it follows every change of a slot's
    /// IsActive.
    /// </summary>
    public int NumActiveSlots { get { return Slots.FindAll(slot => slot.IsActive).Count; } }

    /// <summary>
    /// Looks through this object's children, inactive ones too, on each read; the first PlayerModel
    /// found gives the rank.
    /// </summary>
    public string PlayerRank { get { return GetComponentInChildren<PlayerModel>(true).Rank; } }

    void Awake()
    {
        // Unity calls Awake when the model is instantiated, before any Start, so Game.Start
        // already sees HotOffers filled when it starts the store.
        JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>(CONFIG_RESOURCE_NAME).text, this);
    }

    public AnimalsSettingsData GetAnimal(int animalId)
    {
        // List.Find gives the first entry whose Id matches, so a duplicate Id after it is never
        // returned.
        return AnimalsSettings.Find(animal => animal.Id == animalId);
    }

    /// <summary>
    /// An animal's level is the number of gacha bonus tiers whose card count its cards reach.
    /// </summary>
    public int GetAnimalLevel(int animalId)
    {
        int cards = GetAnimal(animalId).TotalCardsNumber;
        // The tiers' order does not matter. With tiers at 1, 5 and 10 cards, an animal holding 7
        // cards reaches two of them and is level 2, and one holding 0 cards is level 0.
        return GachaBonusSettings.FindAll(tier => cards >= tier.CardsNumber).Count;
    }
}
