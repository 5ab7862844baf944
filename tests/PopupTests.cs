/*
 * Exercises the popup container and the popup views through the GameTest fixture: ShowPopup
 * returns a popup opened by name, Press and Engine.Press tap objects, Listen and Notified collect
 * what was broadcast, and Frame or Run advance time. Several tests chain popups to check what they
 * share: the tint, the shop, the gacha's shifted-up position and the Model flags IsPopupDisplayed
 * and IsUIActive. Closing a popup is expected to restore what opening it changed. ShowGacha
 * rebuilds the gacha with one chosen reward so the dealt cards can be predicted.
 */
using System.Collections.Generic;
using System.Linq;
using Big;
using StandIn;
using UnityEngine;
using Xunit;

public class PopupTests : GameTest
{
    /// <summary>
    /// The tint object under the popup container; several assertions check whether popups, the shop
    /// and the gacha leave it on.
    /// </summary>
    GameObject Tint { get { return Game.view.PopUpContainerView.TintImageGO; } }

    LotteryPopupView ShowGacha(string rewardType, float amount, int animalShort = -1)
    {
        // Only the animal animalShort, if any, is short of the last tier.
        Model.AnimalsSettings.ForEach(a => a.NumCards = a.Id == animalShort ? 0 : 39);
        // The gems entry carries weight 0 and the chosen reward weight 10, which leaves the chosen
        // type and amount as the reward every test expects on the dealt cards.
        Model.LotteryRewards = new List<LotteryRewardData>
        {
            new LotteryRewardData { RewardType = "addToGems", Amount = 9, Weight = 0 },
            new LotteryRewardData { RewardType = rewardType, Amount = amount, Weight = 10 },
        };
        var gacha = Game.view.GachaView;
        gacha.ShowMessage();
        // One frame after ShowMessage lets the view finish dealing before callers look for its
        // cards.
        Engine.Frame();
        return gacha;
    }

    /// <summary>
    /// Reads the amount label of a card the caller knows to be a currency card; the cast throws for
    /// an animal card.
    /// </summary>
    static string Amount(CardView card) { return ((CurrencyCardView)card).CurrencyAmountGO.GetComponent<TMPro.TMP_Text>().text; }

    [Fact]
    public void ContainerShowsOncePerNameAndHidesAll()
    {
        var container = Game.view.PopUpContainerView;
        var popup = ShowPopup<ResetNotifyPopupView>("ResetNotifyPopup");
        Assert.True(popup.gameObject.activeSelf && Model.IsPopupDisplayed && Tint.activeSelf);

        container.HideAll();
        Assert.False(popup.gameObject.activeSelf || Model.IsPopupDisplayed || Tint.activeSelf);
        // Showing the same name again reuses the existing instance: it reactivates, and only one
        // ResetNotifyPopupView exists under the game.
        container.StartCoroutine(container.ShowPopup("ResetNotifyPopup"));
        Assert.True(popup.gameObject.activeSelf);
        Assert.Single(Game.GetComponentsInChildren<ResetNotifyPopupView>(true));

        // HideAll keeps the tint on while the shop is open and while the gacha is showing, even
        // after the tint was switched off by hand, and it shifts a shifted-up gacha back down.
        Model.IsShopActive = true;
        container.HideAll();
        Assert.True(Tint.activeSelf);
        Model.IsShopActive = false;

        ShowGacha("multiplyCoins", 3);
        Game.view.GachaView.ShiftUp();
        Tint.SetActive(false);
        container.HideAll();
        Assert.False(Game.view.GachaView.ShiftedUp);
        Assert.True(Tint.activeSelf);

        var other = ShowPopup<ResetHintPopupView>("ResetHintPopup");
        // DestroyPopup removes the instance after a frame, after which the reference compares
        // equal to null, while the tint and the other popup stay under the container; a later
        // ShowPopup of that name yields a new one.
        container.DestroyPopup("ResetNotifyPopup");
        Engine.Frame();
        Assert.True(popup == null);
        Assert.True(Tint.transform.parent == container.transform && other.transform.parent == container.transform);
        Assert.NotNull(ShowPopup<ResetNotifyPopupView>("ResetNotifyPopup"));
    }

    [Fact]
    public void GachaDealsThreeCardsWithTheRewardsAmounts()
    {
        Model.SoftVale = 100;
        Model.IsPetCardGuarantied = true;
        // With SoftVale 100 and a multiplyCoins reward of 3 each currency card reads 200.00; with
        // animal id 1 short of the last tier and a pet card guaranteed, exactly one animal card is
        // dealt, named Rabbit.
        var cards = ShowGacha("multiplyCoins", 3, 1).GetComponentsInChildren<CardView>();
        Assert.Equal(3, cards.Length);
        Assert.Equal("Rabbit", cards.OfType<AnimalCardView>().Single().NameGO.GetComponent<TMPro.TMP_Text>().text);
        Assert.All(cards.OfType<CurrencyCardView>(), c => Assert.Equal("200.00", Amount(c)));
        Assert.All(cards, c => Assert.Equal("Card", c.transform.parent.name.Substring(0, 4)));
        // Each background press opens one closed card; with all three open the fourth submits and
        // closes the gacha before the next deal.
        for (int i = 0; i < 4; i++)
            Press("Gacha/BGTint");

        // With every animal at the last tier only currency cards are dealt.
        Model.ResetValue = 0;
        // With ResetValue 0 a multiplyLove reward of 2 still gives 1.00 on every card, and a gems
        // reward of 5 shows 5.00 unchanged.
        cards = ShowGacha("multiplyLove", 2).GetComponentsInChildren<CardView>();
        Assert.Equal(3, cards.OfType<CurrencyCardView>().Count());
        Assert.All(cards, c => Assert.Equal("1.00", Amount(c)));
        for (int i = 0; i < 4; i++)
            Press("Gacha/BGTint");

        cards = ShowGacha("addToGems", 5).GetComponentsInChildren<CardView>();
        Assert.All(cards, c => Assert.Equal("5.00", Amount(c)));
    }

    [Fact]
    public void GachaOpensCardsThenSubmits()
    {
        Model.IsGachaActive = true;
        Model.SoftVale = 100;
        var paid = Listen<BigDouble>(GachaEvents.GACHA_GET_SOFT_CURRENCY);
        var gacha = ShowGacha("multiplyCoins", 3);
        var cards = gacha.GetComponentsInChildren<CardView>();

        // A second press on an open card does nothing: two presses on card 1 and one background
        // press open cards 1 and 0 and pay twice, 200.00 each.
        Engine.Press(cards[1].gameObject);
        Engine.Press(cards[1].gameObject);
        Press("Gacha/BGTint");
        Assert.True(cards[0].IsOpened && cards[1].IsOpened && !cards[2].IsOpened);
        Assert.Equal(new[] { "200.00", "200.00" }, paid.Select(p => p.ToString(2)));
        Assert.False(gacha.SubmitButtonContainerGO.activeSelf);
        // Escape leaves the gacha open while a card is still closed and the submit button hidden.
        Engine.PressKey(KeyCode.Escape);
        Assert.True(gacha.gameObject.activeSelf);

        // Pressing card 2 opens the last card and shows submit; pressing the already open card 0
        // pays nothing more, leaving three payments.
        Engine.Press(cards[2].gameObject);
        Engine.Press(cards[0].gameObject);
        Assert.True(gacha.SubmitButtonContainerGO.activeSelf);
        Assert.Equal(3, paid.Count);

        // Submitting deactivates the gacha, clears IsGachaActive and the tint, and removes every
        // dealt card, inactive ones included.
        Press("Gacha/BGTint");
        Assert.False(gacha.gameObject.activeSelf || Model.IsGachaActive || Tint.activeSelf);
        Assert.Empty(gacha.GetComponentsInChildren<CardView>(true));
    }

    [Fact]
    public void GachaEscapeSubmitsOnlyOnceAllAreOpenAndShiftsPutItBack()
    {
        var gacha = ShowGacha("addToGems", 5);
        var start = gacha.GetComponent<RectTransform>().anchoredPosition;
        gacha.ShiftUp();
        // ShiftUp raises the anchored position by 2000 and ShiftDown restores it exactly, with the
        // tint left on.
        Assert.Equal(start.y + 2000, gacha.GetComponent<RectTransform>().anchoredPosition.y);
        gacha.ShiftDown();
        Assert.Equal(start.y, gacha.GetComponent<RectTransform>().anchoredPosition.y);
        Assert.True(Tint.activeSelf);

        for (int i = 0; i < 3; i++)
            Press("Gacha/BGTint");
        Assert.True(gacha.SubmitButtonContainerGO.activeSelf);
        // Escape is ignored while the gacha is shifted up, even with all cards open; only after
        // ShiftDown does it submit and close.
        gacha.ShiftUp();
        Engine.PressKey(KeyCode.Escape);
        Assert.True(gacha.gameObject.activeSelf);
        gacha.ShiftDown();
        Engine.PressKey(KeyCode.Escape);
        Assert.False(gacha.gameObject.activeSelf);
    }

    [Fact]
    public void CurrencyCardPaysOnceOnItsFirstTap()
    {
        var paid = Listen<BigDouble>(GachaEvents.GACHA_GET_HARD_CURRENCY);
        // The card is built alone under the game view; Init with addToGems 200 selects the hard
        // currency icon and the 200.00 label.
        var card = Scene.Add("CurrencyCard", Game.view.transform).GetComponent<CurrencyCardView>();
        card.Init("addToGems", 200);
        Engine.Frame();
        int taps = 0;
        card.onTap.AddListener(() => taps++);
        Assert.True(card.HardCurrencyIconGO.activeSelf && !card.SoftCurrencyIconGO.activeSelf);
        Assert.Equal("200.00", Amount(card));

        // Pressed twice, the card opens once: CardRevert plays, the open effect shows, one
        // hard-currency payment of 200.00 is broadcast and onTap fires once.
        Engine.Press(card.gameObject);
        Engine.Press(card.gameObject);
        Assert.True(card.IsOpened && card.OpenCardEffets.activeSelf);
        Assert.Equal("CardRevert", card.GetComponent<Animator>().PlayedState);
        Assert.Equal(new[] { "200.00" }, paid.Select(p => p.ToString(2)));
        Assert.Equal(1, taps);
    }

    [Fact]
    public void AnimalLevelUpShowsBeforeAndAfter()
    {
        var gacha = ShowGacha("addToGems", 5);
        // With the first animal at 4 cards the popup shows it at level 1 on Card0 and level 2 on
        // Card1, and opening it over the gacha shifts the gacha up.
        Model.AnimalsSettings[0].NumCards = 4;
        var popup = ShowPopup<AnimalLevelUppopupView>("AnimalLevelUpPopup");
        Assert.Equal("Hamster", Text("PopUpContainer/AnimalLevelUpPopup/Card1/Name"));
        Assert.Equal("1", Text("PopUpContainer/AnimalLevelUpPopup/Card0/Level"));
        Assert.Equal("2", Text("PopUpContainer/AnimalLevelUpPopup/Card1/Level"));
        Assert.True(gacha.ShiftedUp);

        // The submit button appears between 2.1 and 2.25 s; pressing it closes the popup, shifts
        // the gacha down and sets IsUIActive back while the gacha keeps the tint on.
        Engine.Run(2.1f);
        Assert.False(popup.SubmitContainerGO.activeSelf);
        Engine.Run(0.15f);
        Assert.True(popup.SubmitContainerGO.activeSelf);
        Model.IsUIActive = false;
        Press("PopUpContainer/AnimalLevelUpPopup/SubmitContainer/Submit");
        Assert.False(popup.gameObject.activeSelf || gacha.ShiftedUp || Model.IsPopupDisplayed);
        Assert.True(Model.IsUIActive && Tint.activeSelf);

        // Once the gacha is submitted too, the HUD buttons come back.
        for (int i = 0; i < 4; i++)
            Press("Gacha/BGTint");
        Engine.Run(0.3f);
        Assert.False(gacha.gameObject.activeSelf || Model.IsPopupDisplayed);
        Assert.Equal(0f, Find("HUD/SubscriptionButton").transform.localPosition.y);
    }

    [Fact]
    public void SelectAnimalActivatesTheSlotWithTheTappedAnimal()
    {
        var activated = new List<string>();
        // Slot 1 is being activated and Card1 holds Dog; the broadcast pairs the slot with the
        // tapped animal's id, giving "1:3".
        Messenger.AddListener<uint, int>(SlotEvents.ACTIVATE_SLOT, (slot, animal) => activated.Add(slot + ":" + animal));
        Model.CurrentSlotActivationId = 1;
        var popup = ShowPopup<SelectAnimalPopupView>("SelectAnimalPopup");
        Assert.Equal("Cat", Text("PopUpContainer/SelectAnimalPopup/Card0/Name"));
        Assert.Equal("Dog", Text("PopUpContainer/SelectAnimalPopup/Card1/Name"));
        Assert.Equal(0f, popup.HintGO.GetComponent<TMPro.TMP_Text>().color.a);
        Engine.Run(0.6f);
        Assert.Equal(1f, popup.HintGO.GetComponent<TMPro.TMP_Text>().color.a);

        // The hint has faded from alpha 0 to 1 within 0.6 s; a press on the popup's own tint
        // closes it without activating anything.
        Press("PopUpContainer/SelectAnimalPopup/imgTint");
        Assert.False(popup.gameObject.activeSelf);
        popup.ShowMessage();
        Press("PopUpContainer/SelectAnimalPopup/Card1");
        Assert.Equal(new[] { "1:3" }, activated);
        Assert.False(popup.gameObject.activeSelf || Model.IsPopupDisplayed);
    }

    [Fact]
    public void DailyTasksOpenWithThreeItemsAndClearTheIndicator()
    {
        var dot = Find("HUD/DailyTasksButton/Indicator/Dot");
        // A generate.task broadcast lights the dot, and opening the popup clears it; after
        // closing, a complete.task broadcast lights it again.
        Messenger.Broadcast("generate.task", 0);
        Assert.True(dot.activeSelf);
        Model.IsUIActive = false;
        var popup = ShowPopup<DailyTasksPopupView>("DailyTasksPopup");
        Assert.False(dot.activeSelf);
        Assert.True(Model.IsUIActive && popup.TitleGO.activeSelf);
        // The title is reparented to the game view while the popup is open, yet closing still
        // hides it; the grid holds items for slots 0, 1 and 2 in that order.
        Assert.Equal(Game.view.transform, popup.TitleGO.transform.parent);
        Assert.Equal(new[] { 0, 1, 2 }, popup.ContentGridGO.GetComponentsInChildren<DailyTaskItemView>().Select(i => i.SlotId));
        Press("PopUpContainer/DailyTasksPopup/Close");
        Assert.False(popup.gameObject.activeSelf || popup.TitleGO.activeSelf || Model.IsPopupDisplayed || Tint.activeSelf);
        Messenger.Broadcast("complete.task", 1);
        Assert.True(dot.activeSelf);
    }

    [Fact]
    public void LongTermBonusNoticeCountsDownAndAnswers()
    {
        Model.LongTermBonusDuration = 3725;
        Model.AdditionalLongTermBoostMultiplier = 1.5f;
        var popup = ShowPopup<LTBNotifyPopupView>("LTBNotifyPopup");
        Engine.Frame();
        // 3725 s is 3600 + 120 + 5, printed as 1h:2m:5s.
        Assert.Equal("1h:2m:5s", popup.TimeRemainGO.GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("Your x3 bonus is running out. Remind you?", Text("PopUpContainer/LTBNotifyPopup/Message"));

        // Submit registers the LongBonus notification and Close cancels it, and each also sends
        // the boost-complete notice, giving four notices in this order.
        Press("PopUpContainer/LTBNotifyPopup/Submit");
        Assert.False(popup.gameObject.activeSelf || Tint.activeSelf);
        popup.ShowMessage();
        Press("PopUpContainer/LTBNotifyPopup/Close");
        Assert.Equal(new[] { "register.for.notyfications LongBonus", "extend.longtem.boost.complete",
            "extend.longtem.boost.complete", "register.for.notyfications.cancelled LongBonus" }, Notified);
    }

    [Fact]
    public void ResetHintShiftsTheGachaOrHidesAllAndPutsThemBack()
    {
        Model.BaseResetBonusPersent = 3.6;
        Model.AdditionalResetBonusPersent = 1.2;
        Model.TotalResetBonusPersent = 12.5;
        var other = ShowPopup<ThankYouPopupView>("ThankYouPopup");
        var hint = ShowPopup<ResetHintPopupView>("ResetHintPopup");
        // The slot percent is printed as a whole number, 5%, and the total with two decimals,
        // 12.50%.
        Assert.Equal("5%", Text("PopUpContainer/ResetHintPopup/SlotPersent"));
        Assert.Equal("12.50%", Text("PopUpContainer/ResetHintPopup/TotalPersent"));
        // Opening the hint hides the thank-you popup and the shop; closing it with IsShopActive
        // set brings the shop back with the tint.
        Assert.False(other.gameObject.activeSelf || Find("Shop").activeSelf);
        Model.IsShopActive = true;
        Press("PopUpContainer/ResetHintPopup/Close");
        Assert.True(Find("Shop").activeSelf && Tint.activeSelf);

        // Over a gacha the hint shifts the gacha up instead; its submit shifts it back, hides the
        // hint and restores IsUIActive, leaving the tint on for the gacha.
        var gacha = ShowGacha("addToGems", 5);
        hint.ShowMessage();
        Assert.True(gacha.ShiftedUp);
        Model.IsUIActive = false;
        Press("PopUpContainer/ResetHintPopup/Submit");
        Assert.False(gacha.ShiftedUp || hint.gameObject.activeSelf);
        Assert.True(Model.IsUIActive && Tint.activeSelf);
    }

    [Fact]
    public void ResetBonusStartsTheRoundAndHidesWithAPackage()
    {
        var rounds = Listen("start.new.round");
        Model.CurrentResetNumber = 3;
        Model.TotalResetBonusPersent = 12.5;
        Model.IsResetSlotsModeActive = true;
        Model.GuarantiedPackageFromAnyBoost = true;
        var popup = ShowPopup<ResetBonusPopupView>("ResetBonusPopup");
        Assert.Equal("Reset 3.00 bonus", Text("PopUpContainer/ResetBonusPopup/Title"));
        Assert.Equal("12.50%", Text("PopUpContainer/ResetBonusPopup/PersentBonus"));
        // Showing the popup broadcasts start.new.round once at once and clears the reset-slots
        // mode; the popup then closes itself between 2.4 and 2.55 s.
        Assert.Single(rounds);
        Assert.False(Model.IsResetSlotsModeActive);
        Engine.Run(2.4f);
        Assert.True(popup.gameObject.activeSelf);
        Engine.Run(0.15f);
        Assert.False(popup.gameObject.activeSelf || Model.IsPopupDisplayed);
        // The guaranteed package is announced as add.gacha.package 1; with no guarantee and a zero
        // chance, a second showing adds no notice.
        Assert.Equal(new[] { "add.gacha.package 1" }, Notified);

        Model.GuarantiedPackageFromAnyBoost = false;
        Model.PackageFromBoostChance = 0;
        popup.ShowMessage();
        Engine.Run(3f);
        Assert.Single(Notified);
    }

    [Fact]
    public void ResetNotifyAndShortTermBonusFinishAnswer()
    {
        var notify = ShowPopup<ResetNotifyPopupView>("ResetNotifyPopup");
        Press("PopUpContainer/ResetNotifyPopup/Submit");
        notify.ShowMessage();
        Press("PopUpContainer/ResetNotifyPopup/Close");
        // Submit registers the Reset notification and Close cancels it.
        Assert.Equal(new[] { "register.for.notyfications Reset", "register.for.notyfications.cancelled Reset" }, Notified);

        // 1e300 times 1e10 is past a double's range yet prints as 1.00e310; after Submit the last
        // notice is the name passed to ShowPopup.
        Model.ShortTimeBonusProfit = new BigDouble(1e300) * 1e10;
        var finish = ShowPopup<STBFinishPopUpView>("STBFinishPopup", "stb.finished");
        Assert.Equal("1.00e310", Text("PopUpContainer/STBFinishPopup/Profit"));
        Press("PopUpContainer/STBFinishPopup/imgTint");
        Assert.False(finish.gameObject.activeSelf || Tint.activeSelf);
        finish.ShowMessage();
        Press("PopUpContainer/STBFinishPopup/Submit");
        Assert.Equal("stb.finished", Notified.Last());
    }

    [Fact]
    public void SubscriptionShowsThePriceAndAsksToBuy()
    {
        var bought = new List<string>();
        Messenger.AddListener<string, IAPController.IAPItem>("buy.iap", (id, item) => bought.Add(id + " " + item));
        var hidden = Listen("hide.subscription.offer");
        Model.NumApplicationLaunces = 1;
        var popup = ShowPopup<SubscriptionPopupView>("SubscriptionPopup");
        // The week price and disclaimer use the $4.99 store price; the submit text reads Try for
        // free on the first launch and Subscribe from the second.
        Assert.Equal("$4.99 a week", popup.TMPPrice.text);
        Assert.Equal("Renews at $4.99 a week until cancelled.", popup.TMPDisclaimer.text);
        Assert.Equal("Try for free", Text("PopUpContainer/SubscriptionPopup/Submit/Text"));

        Press("PopUpContainer/SubscriptionPopup/Privacy");
        Press("PopUpContainer/SubscriptionPopup/Terms");
        // Privacy and Terms each open one link, counted through Engine.OpenedUrls.
        Assert.Equal(2, Engine.OpenedUrls.Count);
        Press("PopUpContainer/SubscriptionPopup/VIP");
        Model.NumApplicationLaunces = 2;
        popup.ShowMessage();
        Assert.Equal("Subscribe", Text("PopUpContainer/SubscriptionPopup/Submit/Text"));
        Press("PopUpContainer/SubscriptionPopup/Submit");
        popup.ShowMessage();
        Press("PopUpContainer/SubscriptionPopup/Close");
        // The VIP button and Submit each ask to buy subscription.vip for SubscriptionOffer, and
        // across the three presses hide.subscription.offer is broadcast once.
        Assert.Equal(new[] { "subscription.vip SubscriptionOffer", "subscription.vip SubscriptionOffer" }, bought);
        Assert.Single(hidden);
        Assert.False(popup.gameObject.activeSelf);
    }

    [Fact]
    public void ThankYouHidesTheShopAndBringsItBack()
    {
        Model.IsRestoreStarted = true;
        var popup = ShowPopup<ThankYouPopupView>("ThankYouPopup");
        Assert.False(Find("Shop").activeSelf);
        Press("PopUpContainer/ThankYouPopup/Close");
        // Closing leaves the shop hidden and clears IsRestoreStarted; Submit with IsShopActive set
        // shows the shop again.
        Assert.False(Find("Shop").activeSelf || Model.IsRestoreStarted);

        Model.IsShopActive = true;
        popup.ShowMessage();
        Press("PopUpContainer/ThankYouPopup/Submit");
        Assert.True(Find("Shop").activeSelf);
        Engine.Frame();
        // A frame later SlotHints holds two active SlotHintView children, one of them the package
        // hint with its message.
        Assert.Equal(2, Find("SlotHints").GetComponentsInChildren<SlotHintView>().Length);
        Assert.Equal("A new package is waiting!", Text("SlotHints/PackageHint/Message"));
    }
}
