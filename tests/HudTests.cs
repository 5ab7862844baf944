/*
 * Drives the HUD views with the Engine helpers and the GameTest fixture: a test sets model flags,
 * broadcasts messages, or clicks, presses or touches, then advances one frame or a span of
 * simulated time. It then reads back animator states, texts, local positions and active flags. A
 * view is expected to pick up a model change on a following frame, so an assignment is mostly
 * followed by Frame or Run before the assertion.
 */
using Localization;
using StandIn;
using UnityEngine;
using Xunit;

public class HudTests : GameTest
{
    /// <summary>
    /// Name of the animator state last played on the object at path; null when nothing has been
    /// played, as the tutorial hand test expects.
    /// </summary>
    static string Played(string path) { return Find(path).GetComponent<Animator>().PlayedState; }

    static float Y(string path) { return Find(path).transform.localPosition.y; }

    [Fact]
    public void ClockTapAsksForTheTimeSkipOnlyWhenUsable()
    {
        var asked = Listen("show.free.time.skip.popup");
        Engine.Click(Find("HUD/Clock"));
        Assert.Empty(asked);
        Assert.Equal("Inactive", Played("HUD/Clock/Icon"));

        // Tutorial step 17 together with an active rewarded rewind makes the clock usable: the
        // icon turns Idle on the next frame and a click asks once. An open shop then turns it back
        // to Inactive and the count stays at one.
        Model.CurrentTutorialStep = 17;
        Model.IsTimeRewindRewardedActive = true;
        Engine.Frame();
        Assert.Equal("Idle", Played("HUD/Clock/Icon"));
        Engine.Click(Find("HUD/Clock"));
        Assert.Single(asked);

        Model.IsShopActive = true;
        Engine.Frame();
        Engine.Click(Find("HUD/Clock"));
        Assert.Single(asked);
        Assert.Equal("Inactive", Played("HUD/Clock/Icon"));
    }

    [Fact]
    public void FreeCrystalsButtonShowsUpLeavesAndHidesWithRewardParticles()
    {
        var asked = Listen("show.free.cristaals.popup");
        Engine.Click(Find("HUD/FreeCrystals"));
        Assert.Single(asked);

        // While a popup is displayed the button plays its exit animation and ignores clicks;
        // clearing the flag brings ShowUp back on the next frame.
        Model.IsPopupDisplayed = true;
        Engine.Run(0.1f);
        Assert.Equal("FreeCrystals_Exit", Played("HUD/FreeCrystals/Button"));
        Engine.Click(Find("HUD/FreeCrystals"));
        Assert.Single(asked);
        Model.IsPopupDisplayed = false;
        Engine.Frame();
        Assert.Equal("FreeCrystals_ShowUp", Played("HUD/FreeCrystals/Button"));

        // The hard currency counter is moved to (300, 800) to give the reward particles a known
        // target; after 0.25 s the second particle sits at (150, 400), half of each coordinate.
        Find("HUD/HardCurrency").transform.localPosition = new Vector3(300, 800, 0);
        var view = Find("HUD/FreeCrystals").GetComponent<FreeCrystalsButtonView>();
        view.Hide();
        var reward = Find("HUD/FreeCrystals/Reward").transform;
        Assert.Equal(5, reward.childCount);
        Engine.Run(0.25f);
        Assert.Equal(new Vector3(150, 400, 0).ToString(), reward.GetChild(1).position.ToString());
        Engine.Run(0.6f);
        Assert.Equal(1, reward.childCount);
        // The exit animation is only chosen once the particles are gone, and the object is
        // deactivated 0.1 s after that, not at the moment exit is played.
        Engine.Run(0.8f);
        Assert.Equal("FreeCrystals_Exit", Played("HUD/FreeCrystals/Button"));
        Assert.True(Find("HUD/FreeCrystals").activeSelf);
        Engine.Run(0.1f);
        Assert.False(Find("HUD/FreeCrystals").activeSelf);

        // A Show right after Hide, or after a full second of hiding, must leave the button active,
        // playing ShowUp and clickable, so an earlier pending deactivation cannot override a later
        // Show.
        view.Show();
        Assert.True(Find("HUD/FreeCrystals").activeSelf);
        view.Hide();
        Engine.Run(1f);
        view.Show();
        Engine.Run(1f);
        Assert.True(Find("HUD/FreeCrystals").activeSelf);
        Assert.Equal("FreeCrystals_ShowUp", Played("HUD/FreeCrystals/Button"));
        Engine.Click(Find("HUD/FreeCrystals"));
        Assert.Equal(2, asked.Count);
    }

    [Fact]
    public void EditMultiplierCyclesOneTenMaxAndSlidesWithEditMode()
    {
        var modes = Listen<EditMultiplierMode>("edit.multiplier.changed");
        Engine.Run(0.3f);
        Assert.Equal(-250f, Y("HUD/EditMultiplier"));
        Assert.Equal("1", Text("HUD/EditMultiplier/Multiplier"));

        Model.IsEditModeActive = true;
        Engine.Run(0.3f);
        Assert.Equal(0f, Y("HUD/EditMultiplier"));
        // Each press moves one, ten, max and back to one; the broadcast list records the new mode
        // after each press, so the starting one is missing from it.
        Press("HUD/EditMultiplier");
        Assert.Equal("10", Text("HUD/EditMultiplier/Multiplier"));
        Press("HUD/EditMultiplier");
        Assert.Equal("MAX", Text("HUD/EditMultiplier/Multiplier"));
        Press("HUD/EditMultiplier");
        Assert.Equal("1", Text("HUD/EditMultiplier/Multiplier"));
        Assert.Equal(new[] { EditMultiplierMode.ten, EditMultiplierMode.max, EditMultiplierMode.one }, modes);

        Model.IsPopupDisplayed = true;
        Engine.Run(0.3f);
        Assert.Equal(-250f, Y("HUD/EditMultiplier"));
    }

    [Fact]
    public void DailyButtonsFollowTheUiAndTheRewardsButtonItsPlace()
    {
        Engine.Run(0.3f);
        // Starting values: tasks button hidden at -500, subscription button shown at 0, rewards at
        // -1019 with its dot lit. After four max slots, an active subscription, a claimed reward
        // and all slots active, they read 0, -300 and -795, and the dot goes out.
        Assert.Equal(-500f, Y("HUD/DailyTasksButton"));
        Assert.Equal(0f, Y("HUD/SubscriptionButton"));
        Assert.Equal(-1019f, Y("HUD/DailyRewards"));
        Assert.True(Find("HUD/DailyRewards/Button/Dot").activeSelf);

        Model.NumMaxActiveSlots = 4;
        Model.IsSubscriptionActive = true;
        Model.IsCurrentDailyRewardClaimed = true;
        Model.Slots.ForEach(slot => slot.IsActive = true);
        Engine.Run(0.3f);
        Assert.Equal(0f, Y("HUD/DailyTasksButton"));
        Assert.Equal(-300f, Y("HUD/SubscriptionButton"));
        Assert.Equal(-795f, Y("HUD/DailyRewards"));
        Assert.False(Find("HUD/DailyRewards/Button/Dot").activeSelf);

        Model.IsShopActive = true;
        Engine.Run(0.3f);
        Assert.Equal(-500f, Y("HUD/DailyTasksButton"));
        Assert.False(Find("HUD/DailyRewards/Button").activeSelf);
        Model.IsShopActive = false;
        // With the last slot inactive again, the rewards button stays hidden after tutorial step 9
        // and shows only once step 10 completes, back at -1019.
        Model.Slots[5].IsActive = false;
        Messenger.Broadcast("complete.tutorial.step", 9);
        Engine.Frame();
        Assert.False(Find("HUD/DailyRewards/Button").activeSelf);
        Messenger.Broadcast("complete.tutorial.step", 10);
        Engine.Run(0.1f);
        Assert.True(Find("HUD/DailyRewards/Button").activeSelf);
        Assert.Equal(-1019f, Y("HUD/DailyRewards"));
    }

    [Fact]
    public void IdleIncomeShowsSpeedPerMinuteAndAsksForItsHint()
    {
        var asked = Listen("show.idle.income.hint");
        Model.IdleIncomeSpeed = 1234.5;
        Engine.Frame();
        Assert.Equal("1234.50/min", Text("HUD/IdleIncome/Speed"));
        Press("HUD/IdleIncome");
        Assert.Single(asked);

        var speed = Find("HUD/IdleIncome/Speed").GetComponent<TMPro.TMP_Text>();
        // Switching to Chinese swaps the material before any frame runs; switching to Russian
        // restores the default font asset and the very same material instance.
        var material = speed.fontMaterial;
        LocalizationManager.Instance.CurrentLocalization = SystemLanguage.ChineseSimplified;
        Assert.NotSame(material, speed.fontMaterial);
        LocalizationManager.Instance.CurrentLocalization = SystemLanguage.Russian;
        Engine.Frame();
        Assert.Equal("1234.50/мин", speed.text);
        Assert.Same(LocalizationManager.Instance.DefaultFontAsset, speed.font);
        Assert.Same(material, speed.fontMaterial);
    }

    [Fact]
    public void BoostIconShowsItsNextValueOnlyAboveOneAndResetIconTheIncome()
    {
        Model.CurrentResetCurrencyIncome = 12.5;
        Engine.Frame();
        Assert.False(Find("HUD/MoneyBoost/Prev").activeSelf || Find("HUD/MoneyBoost/Next").activeSelf || Find("HUD/MoneyBoost/Arrow").activeSelf);
        Assert.Equal("+12.50", Text("HUD/ResetCurrency/Income"));

        Model.PermanentBonusMultiplier = 2f;
        Engine.Frame();
        Assert.True(Find("HUD/MoneyBoost/Arrow").activeSelf);
        Assert.Equal("2x", Text("HUD/MoneyBoost/Prev"));
        Assert.Equal("5x", Text("HUD/MoneyBoost/Next"));
    }

    [Fact]
    public void LevelUpHintShowsRankAndBonusThenLeaves()
    {
        Assert.False(Find("HUD/LevelUpHint").activeSelf);
        // The prefix up to the dot is dropped from the rank key, so "02_Rank.Farmer" is shown as
        // Farmer.
        Game.GetComponentInChildren<PlayerModel>(true).Rank = "02_Rank.Farmer";
        Find("HUD/LevelUpHint").GetComponent<LevelUpHintView>().Show();
        Assert.Equal("Farmer", Text("HUD/LevelUpHint/Rank"));
        Assert.Equal("+10", Text("HUD/LevelUpHint/Level"));

        // The hint starts its exit after about 3 s, stays active while exit plays, and only when
        // it hides 0.4 s later is IsLevelGained set.
        Engine.Run(3.1f);
        Assert.Equal("exit", Played("HUD/LevelUpHint"));
        Assert.True(Find("HUD/LevelUpHint").activeSelf);
        Assert.False(Model.IsLevelGained);
        Engine.Run(0.4f);
        Assert.False(Find("HUD/LevelUpHint").activeSelf);
        Assert.True(Model.IsLevelGained);
    }

    [Fact]
    public void StartDialogStepsOnTapOrTimeThenExitsAndCompletes()
    {
        var closed = Listen("popup.close");
        // A touch with phase Ended is fed for one frame and then cleared by the empty Touch call,
        // which acts as one tap and moves the dialog to Dialog2.
        var end = new Touch { phase = TouchPhase.Ended };
        Engine.Touch(end);
        Engine.Frame();
        Engine.Touch();
        Assert.Equal("Dialog2", Played("HUD/StartDialog"));
        Engine.Run(3.8f);
        Assert.Equal("Dialog2", Played("HUD/StartDialog"));
        Engine.Run(0.2f);
        Assert.Equal("Dialog3", Played("HUD/StartDialog"));
        Engine.Touch(end);
        Engine.Frame();
        Engine.Touch();
        Assert.Equal("exit", Played("HUD/StartDialog"));
        Engine.Run(0.3f);
        // The completion notice and the popup.close broadcast arrive only once the exit has
        // finished: nothing after 0.3 s, both after 0.4 s.
        Assert.Empty(Notified);

        Engine.Run(0.1f);
        Assert.Equal(new[] { "start.dialog.complete" }, Notified);
        Assert.Single(closed);
        Assert.False(Find("HUD/StartDialog").activeSelf);
    }

    [Fact]
    public void TutorialHandHidesOnTouchAndComesBackAfterTheTouches()
    {
        var hand = Find("HUD/TutorialHand").GetComponent<TutorialHandView>();
        Model.IsFirstRun = true;
        Engine.Touch(new Touch());
        Engine.Frame();
        Assert.Null(Played("HUD/TutorialHand"));

        Model.IsFirstRun = false;
        // Outside the first run the hand exits after 3 s; once the touches stop it shows up again
        // between 2.3 and 2.6 s later.
        Engine.Run(3f);
        Assert.Equal("Exit", Played("HUD/TutorialHand"));
        Assert.False(hand.IsDisplayed);
        Engine.Touch();
        Engine.Run(2.3f);
        Assert.Equal("Exit", Played("HUD/TutorialHand"));
        Engine.Run(0.3f);
        Assert.Equal("ShowUp", Played("HUD/TutorialHand"));
        Assert.True(hand.IsDisplayed);

        Model.CurrentTutorialStep = 16;
        hand.onShowUpAnimationComplete();
        Assert.Equal("TapClock", Played("HUD/TutorialHand"));
    }

    [Fact]
    public void TintFadesInAndOutWithEditMode()
    {
        var sprite = Find("HUD/Tint").GetComponent<SpriteRenderer>();
        // Edit mode fades the tint from alpha 0 to 1 in about 0.3 s, partway after 0.1 s; leaving
        // edit mode fades it back to 0 within 0.2 s.
        Assert.Equal(0f, sprite.color.a);
        Model.IsEditModeActive = true;
        Engine.Run(0.1f);
        Assert.InRange(sprite.color.a, 0.1f, 0.9f);
        Engine.Run(0.2f);
        Assert.Equal(1f, sprite.color.a);

        Model.IsEditModeActive = false;
        Engine.Run(0.2f);
        Assert.Equal(0f, sprite.color.a);
    }
}
