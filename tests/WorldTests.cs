/*
 * Checks the in-game world views: slots, slot hints, the wiki, visual effects, and the Utility and
 * DailyRewardsAnimals helpers. Tests change Model flags or call view methods directly, then let
 * Engine advance frames or a given number of seconds before reading active states, texts, colors,
 * positions and the state each Animator last played. The time-based tests bracket each delay
 * between two Run calls, so an expected time is proved to lie between their sums. Slot paths are
 * built by SlotPart, which splits each slot into an in-game object and a panel.
 */
using System.Linq;
using Localization;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : GameTest
{
    /// <summary>
    /// Parts beginning with "Ingame/" are looked up under the slot's in-game object; the plain
    /// names are looked up under its panel.
    /// </summary>
    static readonly string[] SlotParts = { "Ingame/Active", "Ingame/Locked", "Ingame/Unlocked", "Ingame/Edit", "Active", "Locked", "Edit", "Unlocked" };

    /// <summary>A part of slot i: "Ingame/..." lies in its in-game object beside the panel, the rest in the panel.</summary>
    static string SlotPart(int i, string part)
    {
        // Substring(6) keeps the slash: for slot 2, "Ingame/Edit" becomes "Slots/Ingame2/Edit" and
        // "Edit" becomes "Slots/Slot2/Edit".
        return part.StartsWith("Ingame/") ? "Slots/Ingame" + i + part.Substring(6) : "Slots/Slot" + i + "/" + part;
    }

    /// <summary>The state objects showing on the first three slots.</summary>
    static string SlotStates()
    {
        // Each slot lists its active parts in SlotParts order, separated by spaces, and slots are
        // joined by " | "; a slot with nothing active gives an empty segment.
        return string.Join(" | ", Enumerable.Range(0, 3).Select(i => string.Join(" ", SlotParts.Where(p => Find(SlotPart(i, p)).activeSelf))));
    }

    /// <summary>
    /// Throws if nothing exists at the path, because Find's result is used directly.
    /// </summary>
    static T Get<T>(string path) { return Find(path).GetComponent<T>(); }

    [Fact]
    public void SlotsFollowTheModesShowTheirAnimalAndHideLocked()
    {
        // Default state: slot 0 active, slot 1 unlocked, slot 2 locked.
        Assert.Equal("Ingame/Active Active | Ingame/Unlocked Unlocked | Ingame/Locked Locked", SlotStates());
        Model.IsEditModeActive = true;
        Engine.Frame();
        // In edit mode, slot 0 shows both its locked and its edit in-game parts.
        Assert.Equal("Ingame/Locked Ingame/Edit Edit | Ingame/Locked Locked | Ingame/Locked Locked", SlotStates());
        Model.IsEditModeActive = false;
        Model.IsResetSlotsModeActive = true;
        Engine.Frame();
        // In reset mode the panels of slots 1 and 2 show nothing while their in-game parts stay
        // locked.
        Assert.Equal("Ingame/Active Active | Ingame/Locked | Ingame/Locked", SlotStates());
        Model.IsResetSlotsModeActive = false;
        Model.IsShortTermBonusActive = true;
        Engine.Frame();
        Assert.Equal("Ingame/Active Active | Ingame/Locked | Ingame/Locked Locked", SlotStates());

        // Init with an id stores it in Model.Slots; without one, slot 2 ends up holding id 2.
        Get<SlotView>("Slots/Slot1").Init(4);
        Get<SlotView>("Slots/Slot2").Init();
        System.Func<int, string> animal = i => string.Join(" ", new[] { "Ingame/Active/AnimalName", "Edit/AnimalName", "Edit/Level" }.Select(p => Text(SlotPart(i, p))));
        Assert.Equal(4, Model.Slots[1].AnimalId);
        Assert.Equal("Parrot Parrot 1", animal(1));
        Assert.Equal(2, Model.Slots[2].AnimalId);
        Assert.Equal("Cat Cat 1", animal(2));

        // Hiding the panel also shows the locked in-game part instead of the active one, and
        // leaves the panel's animator in Idle.
        Get<SlotView>("Slots/Slot0").Hide();
        Assert.False(Find("Slots/Slot0").activeSelf);
        Assert.True(Find("Slots/Ingame0/Locked").activeInHierarchy && !Find("Slots/Ingame0/Active").activeInHierarchy);
        Assert.Equal("Idle", Get<Animator>("Slots/Slot0/Active").PlayedState);
        Get<SlotView>("Slots/Slot0").Show();
        Assert.True(Find("Slots/Slot0").activeSelf && Find("Slots/Ingame0").activeInHierarchy);
    }

    [Fact]
    public void SlotHintsKeepTheNewestThreeForTheirTime()
    {
        var hints = Game.view.SlotHintContainerView;
        var data = new UnitNuberBonusData { Description = "01.4_Slot hints.UnitBonus", ProfitBonusMultiplier = 2, TimeBonusMultiplier = 3 };
        // Each call starts a coroutine that adds a hint under the container.
        hints.StartCoroutine(hints.ShowSlotHint(0, data));
        Engine.Frame();
        var oldest = hints.transform.GetChild(0).gameObject;
        // Three more hints after the first make four in all; only the newest three remain and the
        // first is destroyed.
        for (uint i = 1; i < 4; i++) { hints.StartCoroutine(hints.ShowSlotHint(i, data)); Engine.Frame(); }
        Assert.True(oldest == null);
        Assert.Equal(3, hints.transform.childCount);
        // The message is built from the multipliers 2 and 3, not from the description.
        Assert.Equal("Profit x2, time x3", Text("SlotHints/SlotHint/Message"));
        // After three seconds every hint has expired and been removed.
        Engine.Run(3f);
        Assert.Equal(0, hints.transform.childCount);

        hints.StartCoroutine(hints.ShowPackageHint());
        Engine.Frame();
        Assert.Equal("A new package is waiting!", Text("SlotHints/PackageHint/Message"));
    }

    [Fact]
    public void ClickingAnUnlockedSlotBaseRaisesItsEvent()
    {
        int clicks = 0;
        Get<UnlockedSlotBaseView>("Slots/Ingame1/Unlocked").OnSlotBaseClicked.AddListener(() => clicks++);
        Engine.Click(Find("Slots/Ingame1/Unlocked"));
        Assert.Equal(1, clicks);
    }

    [Fact]
    public void WikiShowsACardAnAnimalRereadOnEachVisit()
    {
        var wiki = Get<WikiView>("Wiki");
        var content = Find("Wiki/Content").transform;
        System.Func<int, string> card = i => string.Join(" ", content.GetChild(i).GetComponentsInChildren<TMPro.TMP_Text>().Select(t => t.text));
        // Scrolls away from the start, so the reset to 0 in UpdateCards can be seen.
        Get<ScrollRect>("Wiki").horizontalNormalizedPosition = 0.6f;
        wiki.UpdateCards();
        Assert.Equal(0, Get<ScrollRect>("Wiki").horizontalNormalizedPosition);
        // A second UpdateCards still leaves twelve cards, so old cards are not left beside new
        // ones.
        Assert.Equal(12, content.childCount);
        Assert.Equal("Hamster 2 5", card(0));
        Assert.Equal("Dragon 0 0", card(11));
        // Changing the first animal's card count changes its card on the next UpdateCards, so
        // cards are read from Model each time.
        Model.AnimalsSettings[0].NumCards = 8;
        Get<ScrollRect>("Wiki").horizontalNormalizedPosition = 0.6f;
        wiki.UpdateCards();
        Assert.Equal(0, Get<ScrollRect>("Wiki").horizontalNormalizedPosition);
        Assert.Equal(12, content.childCount);
        Assert.Equal("Hamster 3 9", card(0));
    }

    [Fact]
    public void ChargerFillsChargesOnceAndSpinsItsRays()
    {
        var charger = Get<ChargerView>("Effects/Charger");
        var bar = Get<Image>("Effects/Charger/Bar1");
        var ray = Get<Image>("Effects/Charger/Ray1");
        var particles = Get<ParticleSystem>("Effects/Charger/Particles");
        // SetFillAmount returns the charger, so the two calls chain.
        charger.SetFillAmount(0.8f).SetChargeStatus(true);
        // Bar1 shows half of the 0.8 that was requested.
        Assert.Equal(0.4f, bar.fillAmount);
        Assert.Equal(new Color(1, 0.8f, 0), bar.color);
        Assert.Equal(new Color(1, 1, 0.5f), ray.color);
        Assert.Equal("OnCharge", Get<Animator>("Effects/Charger").PlayedState);
        Assert.True(particles.isPlaying && particles.gameObject.activeSelf);
        particles.Stop();
        // Charging again while already charged does not restart the particles stopped above.
        charger.SetChargeStatus(true);
        Assert.False(particles.isPlaying);
        // Leaving the charge hides the particles, greys the bar and makes the ray fully
        // transparent.
        charger.SetChargeStatus(false);
        Assert.False(particles.gameObject.activeSelf);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), bar.color);
        Assert.Equal(new Color(1, 1, 1, 0), ray.color);
        float angle = ray.transform.eulerAngles.z;
        Engine.Run(1f);
        // The ray turns 90 degrees in one second; compared to three decimal places.
        Assert.Equal(angle + 90, ray.transform.eulerAngles.z, 3);
    }

    [Fact]
    public void CoinsFlyToAlternateSidesAndComeBack()
    {
        var coins = Enumerable.Range(0, 3).Select(i => Find("Effects/Coins/Coin" + i)).ToArray();
        Assert.DoesNotContain(coins, c => c.activeSelf);
        // Four plays against three coins; all three must be active afterwards.
        for (int i = 0; i < 4; i++) Get<CoinAnimationConrtainerView>("Effects/Coins").PlayAnimation();
        Assert.All(coins, c => Assert.True(c.activeSelf));
        Engine.Run(0.6f);
        // After 0.6 seconds the first coin is on the left and the second on the right.
        Assert.InRange(coins[0].transform.localPosition.x, -2.5f, -0.5f);
        Assert.InRange(coins[1].transform.localPosition.x, 0.5f, 2.5f);
        Engine.Run(0.7f);
        // By 1.3 seconds every coin is hidden and back at x 0.
        Assert.DoesNotContain(coins, c => c.activeSelf || c.transform.localPosition.x != 0);
    }

    [Fact]
    public void JukeBoxFollowsItsPlaceAndReactsToTaps()
    {
        var box = Find("Effects/JukeBox");
        var animator = box.GetComponent<Animator>();
        var button = Find("Effects/JukeBox/UIButton").transform.position;
        Assert.Equal(2, button.x);
        Assert.Equal(3.65, button.y, 4);
        Assert.Equal(0, button.z);

        // Turning the box off and on restarts its first idle.
        box.SetActive(false);
        box.SetActive(true);
        Assert.True(animator.GetBool("FirstIdlePlaying"));
        Engine.Run(3.9f);
        Assert.True(animator.GetBool("FirstIdlePlaying"));
        Engine.Run(0.2f);
        // The first idle ends between 3.9 and 4.1 seconds.
        Assert.False(animator.GetBool("FirstIdlePlaying"));

        string last = null;
        for (int i = 0; i < 20 && last != "Tap2"; i++)
        {
            box.GetComponent<JukeBoxAnimationsView>().PlayTapAnimation();
            // The first argument is read before the assignment runs, so each tap state is compared
            // with the previous one: no tap repeats the last.
            Assert.NotEqual(last, last = animator.PlayedState);
            Assert.Contains(last, new[] { "Tap1", "Tap2", "Tap3" });
        }
        // The loop stops once Tap2 comes up, and must reach it within 20 taps.
        Assert.Equal("Tap2", last);
        Assert.True(Get<ParticleSystem>("Effects/JukeBox/Tap1").isPlaying);
        Assert.False(Get<ParticleSystem>("Effects/JukeBox/Idle").isPlaying);
        // The idle particles resume within 2.1 seconds of the tap.
        Engine.Run(2.1f);
        Assert.True(Get<ParticleSystem>("Effects/JukeBox/Idle").isPlaying);
    }

    [Fact]
    public void ReminderPlaysAfterItsDelayThenEveryPeriod()
    {
        var animator = Get<Animator>("Effects/Reminder");
        // The first reminder comes between 4.8 and 5.1 seconds.
        Engine.Run(4.8f);
        Assert.Null(animator.PlayedState);
        Engine.Run(0.3f);
        Assert.Equal("Remind", animator.PlayedState);
        animator.Play("Idle");
        // Later reminders come between 9.8 and 10.1 seconds after the last one.
        Engine.Run(9.8f);
        Assert.Equal("Idle", animator.PlayedState);
        Engine.Run(0.3f);
        Assert.Equal("Remind", animator.PlayedState);
    }

    [Fact]
    public void EffectsPlayOnEventsAndOnTime()
    {
        var fx = Get<EffectsController>("Effects/EffectsController");
        var plane = Get<ContentPlaneAnimationEventsController>("Effects/ContentPlane");
        plane.PlayParticles_1.AddListener(fx.PlaySecondEffect);
        plane.PlayParticles_2.AddListener(fx.PlayThirdEffect);
        plane.PlayParticleSystem_1();
        // Each content plane event starts only the effect wired to it.
        Assert.True(fx.Effects[1].isPlaying && !fx.Effects[2].isPlaying);
        plane.PlayParticleSystem_2();
        Assert.True(fx.Effects[2].isPlaying);
        Engine.Run(0.8f);
        // Effect 0 starts on its own between 0.8 and 1.0 seconds.
        Assert.False(fx.Effects[0].isPlaying);
        Engine.Run(0.2f);
        Assert.True(fx.Effects[0].isPlaying);
        Assert.Equal("Idle", Get<Animator>("Effects/TestingAnimation").PlayedState);
    }

    [Fact]
    public void SwipeTrailFollowsTheFirstTouch()
    {
        var trail = Find("Effects/SwipeTrail");
        var particles = trail.GetComponent<ParticleSystem>();
        // The camera sits 10 units back, and the touch must land on the plane at z 0 where the
        // test expects it.
        Camera.main.transform.position = new Vector3(0, 0, -10);
        Engine.Touch(new Touch { position = new Vector2(810, 1440), phase = TouchPhase.Began });
        Engine.Frame();
        Assert.Equal(new Vector3(1.40625f, 2.5f, 0), trail.transform.position);
        Assert.True(particles.isPlaying);
        // Ending the touch stops the trail; a moved touch starts it again.
        Engine.Touch(new Touch { phase = TouchPhase.Ended });
        Engine.Frame();
        Assert.False(particles.isPlaying);
        Engine.Touch(new Touch { phase = TouchPhase.Moved });
        Engine.Frame();
        Assert.True(particles.isPlaying);
    }

    [Fact]
    public void PreloaderShrinksOnWideScreens()
    {
        Assert.Equal(Vector3.one, Find("Effects/Preloader").transform.localScale);
        // Rebuilds the scene so the 2:1 aspect set below applies when the preloader first runs.
        Engine.Reset();
        Scene.Build();
        Camera.main.aspect = 2f;
        Engine.Frame();
        Assert.Equal(new Vector3(0.8f, 0.8f, 1), Find("Effects/Preloader").transform.localScale);
    }

    [Fact]
    public void SecondsReadInTheLanguagesUnitsAndTheNetworkIsPolled()
    {
        // 90125 seconds is 25×3600 + 2×60 + 5, so hours go past 24 instead of rolling into days.
        Assert.Equal("25h:2m:5s", Utility.SecondsToString(90125));
        // 3605 seconds has zero minutes, and that unit is left out.
        Assert.Equal("1h:5s", Utility.SecondsToString(3605));
        LocalizationManager.Instance.CurrentLocalization = SystemLanguage.Russian;
        // Units follow the current language, here Russian.
        Assert.Equal("1ч:2м:5с", Utility.SecondsToString(3725));
        Application.internetReachability = NetworkReachability.NotReachable;
        // Reachability is read within 0.6 seconds of a change.
        Engine.Run(0.6f);
        Assert.False(Utility.IsNetworkReachable);
        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        Engine.Run(0.6f);
        Assert.True(Utility.IsNetworkReachable);
    }

    [Fact]
    public void DailyRewardAnimalsKeepAnIdARewardAndRefuseOthers()
    {
        var animals = new DailyRewardsAnimals();
        Assert.False(animals.IsAnimalSet(3));
        // Setting id 0 for key 3 returns the stored id.
        Assert.Equal(0, animals.SetAnimalId(0, 3));
        Assert.True(animals.IsAnimalSet(3));
        Assert.Equal(0, animals.GetAnimalId(3));
        // Key 24 is refused: -1 is returned and nothing is stored.
        Assert.Equal(-1, animals.SetAnimalId(5, 24));
        Assert.Equal(-1, animals.GetAnimalId(24));
        Assert.False(animals.IsAnimalSet(-1));
        // Clearing removes every stored id, so key 3 reads -1 again.
        animals.CleanAnimals();
        Assert.Equal(-1, animals.GetAnimalId(3));
    }

    [Fact]
    public void FpsDisplayHidesItselfAtStart()
    {
        Assert.False(Find("Effects/FPS").activeSelf);
    }
}
