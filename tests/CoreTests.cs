/*
 * Checks that BigDouble computes, compares and rounds past a double's range, and, through the
 * GameTest fixture, that the model wakes with its configured settings. It also checks that a
 * locale switch rewrites a localized HUD label and its font, and that the store price falls back
 * to a loading text after an engine reset.
 */
using Big;
using Localization;
using StandIn;
using UnityEngine;
using Xunit;

public class BigDoubleTests
{
    [Fact]
    public void ArithmeticWorksPastADoublesRange()
    {
        // 1e300 squared would overflow a double to infinity, so the result only stays finite
        // because BigDouble keeps its own exponent; ToString(2) prints mantissa 1.00 and exponent
        // 600.
        BigDouble huge = new BigDouble(1e300) * 1e300;
        Assert.Equal("1.00e600", huge.ToString(2));
        Assert.Equal("2.00e600", (huge + huge).ToString(2));
        Assert.Equal("1.00e600", (huge * 3 - huge - huge).ToString(2));
        Assert.Equal("1.00e600", (huge + 5).ToString(2));
        Assert.Equal("12.50", (new BigDouble(10) + 2.5).ToString(2));
        Assert.Equal("-7.50", (new BigDouble(2.5) - 10).ToString(2));
        Assert.Equal("9.99e15", new BigDouble(9.99e15).ToString(2));
        // 9.999e15 rounds to a two-decimal mantissa of 10.00, which is carried into the exponent
        // and printed as 1.00e16 rather than 10.00e15.
        Assert.Equal("1.00e16", new BigDouble(9.999e15).ToString(2));
    }

    [Fact]
    public void ComparesBySignExponentAndMantissa()
    {
        BigDouble huge = new BigDouble(1e300) * 1e300;
        Assert.True(huge > 1e300);
        Assert.True(new BigDouble(-1) * huge < -1e300);
        Assert.True(new BigDouble(200) >= 200 && new BigDouble(200) <= 200);
        Assert.False(new BigDouble(199.5) >= 200);
        Assert.True(new BigDouble(0.5) > 0);
        Assert.Same(huge, BigDouble.Max(huge, 1e300));
    }

    [Fact]
    public void RoundSmallRoundsOnlyBelowTheExponent()
    {
        Assert.Equal("201.00", new BigDouble(200.6).RoundSmall(200).ToString(2));
        Assert.Equal("200.60", new BigDouble(200.6).RoundSmall(2).ToString(2));
        Assert.Equal("0", BigString.ToString(0.4));
    }
}

public class CoreTests : GameTest
{
    [Fact]
    public void ModelWakesWithTheConfigsSettings()
    {
        Assert.Equal(12, Model.AnimalsSettings.Count);
        Assert.Equal("Rabbit", Model.AnimalsSettings[1].Name);
        Assert.Equal(39, Model.GachaBonusSettings[5].CardsNumber);
        Assert.Equal("addToGems", Model.LotteryRewards[2].RewardType);
        Assert.Equal(200, Model.LotteryHardCurrencyShop[1].HardCurrency);
        Assert.Equal(0.1, Model.LotterySoftCurrencyProgression.PowerMultiplier);
        Assert.Equal("subscription.vip", Model.HotOffers[5].StoreId);
        Assert.True(Model.TutorialSettings.Count > 17);
        Assert.Equal(2f, Model.IngameBonusData.LongTermBonusMultiplier);
        Assert.Equal(6, Model.Slots.Count);
        Assert.True(Model.Slots[0].IsActive && Model.Slots[2].Locked && !Model.Slots[1].Locked);
        Assert.Equal(1, Model.NumActiveSlots);
        Assert.Equal(2, Model.GetAnimalLevel(0));
    }

    [Fact]
    public void LocaleChangeReachesItsListeners()
    {
        // A short run comes first so the HUD label holds its English text before the locale
        // changes; each switch is then followed by one frame before the label is read.
        Engine.Run(0.1f);
        Assert.Equal("0.00/min", Text("HUD/IdleIncome/Speed"));
        LocalizationManager.Instance.CurrentLocalization = SystemLanguage.Russian;
        Engine.Frame();
        Assert.Equal("0.00/мин", Text("HUD/IdleIncome/Speed"));
        LocalizationManager.Instance.CurrentLocalization = SystemLanguage.ChineseSimplified;
        Engine.Frame();
        Assert.Equal("0.00/分钟", Text("HUD/IdleIncome/Speed"));
        Assert.Same(LocalizationManager.Instance.ChineseFontAsset, Find("HUD/IdleIncome/Speed").GetComponent<TMPro.TMP_Text>().font);
    }

    [Fact]
    public void ThePriceIsALocalizedTextUntilTheStoreAnswers()
    {
        Assert.Equal("$4.99", IAPController.GetLocalizedPrice("subscription.vip"));
        // After Engine.Reset the store reports itself uninitialized, and the same id's price falls
        // back to "Loading..." instead of the localized $4.99.
        Engine.Reset();
        Assert.False(IAPController.IsInitialized());
        Assert.Equal("Loading...", IAPController.GetLocalizedPrice("subscription.vip"));
    }
}
