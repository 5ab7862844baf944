/*
 * Drives the shop views through the shared test scene and checks what they show and send. Each
 * test sets values on Model, lets Engine advance frames or time so the views refresh, then reads
 * labels and button states by scene path. Presses are judged by the messages collected in Notified
 * or by listeners opened with Listen. The in-app item test also switches LocalizationManager's
 * language to check that live items redraw their text and fonts, and that destroyed ones stop
 * redrawing.
 */
using System.Linq;
using Localization;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>
    /// True when the Button on the object at this scene path accepts presses; a path without a
    /// Button makes GetComponent return null and the lookup throws.
    /// </summary>
    static bool Usable(string path) { return Find(path).GetComponent<Button>().interactable; }

    [Fact]
    public void InAppItemShowsItsOfferBuysItAndSwapsFontsForChinese()
    {
        // Index 1 is the offer the assertions below expect: a 600-crystal pack shown at $2.99.
        var offer = Model.HotOffers[1];
        var item = Scene.Add("ShopInAppItem", Find("Shop").transform).transform;
        item.GetComponent<ShopInAppItemView>().Init(offer);
        // Init alone is not enough; the labels are read only after a frame has passed.
        Engine.Frame();
        var caption = item.Find("Caption").GetComponent<TMPro.TMP_Text>();
        var price = item.Find("Submit/Price").GetComponent<TMPro.TMP_Text>();
        Assert.Equal("600 crystals", caption.text);
        Assert.Equal("$2.99", price.text);
        // Of the children named Crystals..., only the one matching this offer's amount should be
        // active.
        Assert.Equal(new[] { "Crystals600" }, Enumerable.Range(0, item.childCount).Select(item.GetChild)
            .Where(c => c.name.StartsWith("Crystals") && c.gameObject.activeSelf).Select(c => c.name));
        Engine.Press(item.Find("Submit").gameObject);
        // One press sends exactly one purchase message, which names the crystal product of this
        // offer.
        Assert.Equal(new[] { "make.purchase crystals.600" }, Notified);

        var locale = LocalizationManager.Instance;
        // The caption changes as soon as the language is set, with no extra frame, so the item
        // must already be listening for locale changes.
        locale.CurrentLocalization = SystemLanguage.ChineseSimplified;
        Assert.Equal("600颗水晶", caption.text);
        Assert.Same(locale.ChineseFontAsset, caption.font);
        Assert.Same(locale.ChineseFontMaterial, caption.fontMaterial);
        // Switching back to English also swaps the font back, not only the text.
        locale.CurrentLocalization = SystemLanguage.English;
        Assert.Same(locale.DefaultFontAsset, caption.font);

        // A destroyed item no longer answers locale changes; a live one does.
        var live = Scene.Add("ShopInAppItem", Find("Shop").transform).transform;
        live.GetComponent<ShopInAppItemView>().Init(offer);
        // Destroy takes effect at the end of the frame, so the frame below is needed before the
        // locale switch for the destroyed item to stop listening.
        Object.Destroy(item.gameObject);
        Engine.Frame();
        locale.CurrentLocalization = SystemLanguage.ChineseSimplified;
        // The destroyed item's caption keeps its English text.
        Assert.Equal("600 crystals", caption.text);
        Assert.Equal("600颗水晶", live.Find("Caption").GetComponent<TMPro.TMP_Text>().text);

        // Before the store answers, a Chinese price is drawn with the Chinese font.
        Engine.Reset();
        LocalizationManager.Instance.CurrentLocalization = SystemLanguage.ChineseSimplified;
        // Parented to nothing, so the item does not rely on the shop panel.
        item = Scene.Add("ShopInAppItem", null).transform;
        item.GetComponent<ShopInAppItemView>().Init(offer);
        Engine.Frame();
        price = item.Find("Submit/Price").GetComponent<TMPro.TMP_Text>();
        Assert.Equal("加载中...", price.text);
        Assert.Same(LocalizationManager.Instance.ChineseFontAsset, price.font);
    }

    [Fact]
    public void HardCurrencyPackageAsksForCrystalsWhenShortElseBuys()
    {
        // Collects each amount sent on the popup event.
        var popup = Listen<double>("open.buy.crystals.popup");
        Assert.Equal("200", Text("Shop/HardLottery1/Cost"));
        // 199 is one crystal below the 200 shown as the cost, so the press opens the popup and
        // sends no purchase.
        Model.HardValue = 199;
        Press("Shop/HardLottery1/Submit");
        Assert.Equal(new[] { 200d }, popup);
        Assert.Empty(Notified);
        // With the balance exactly equal to the cost the press buys, and the popup count stays at
        // one.
        Model.HardValue = 200;
        Press("Shop/HardLottery1/Submit");
        Assert.Equal(new[] { "buy.hard.currency.gacha.package 1 True" }, Notified);
        Assert.Single(popup);
    }

    [Fact]
    public void SoftCurrencyPackageCostGrowsWithPackagesBought()
    {
        // No packages are held, so the buy panel is what shows.
        Model.GachaPackages = 0;
        Model.CurrentGachaPackageBought = 10;
        // 271 is below the shown cost, and 272 below covers it; the two balances bracket the
        // price.
        Model.SoftVale = 271;
        // Runs a tenth of a second so the cost label and the button states have been refreshed
        // before they are read.
        Engine.Run(0.1f);
        Assert.Equal("272.00", Text("Shop/Lottery/BuyPackage/Cost"));
        Assert.False(Usable("Shop/Lottery/BuyPackage/Submit"));
        // Both the Submit button and the panel's own button are disabled while the balance is
        // short.
        Assert.False(Usable("Shop/Lottery/BuyPackage"));
        Model.SoftVale = 272;
        Engine.Frame();
        Assert.True(Usable("Shop/Lottery/BuyPackage/Submit"));
        Model.CurrentGachaPackageBought = 11; // counted as the purchase goes out; the press pays the shown cost
        Press("Shop/Lottery/BuyPackage/Submit");
        // The message carries the cost taken before the count changed, while the label then shows
        // the higher cost for 11 packages bought.
        Assert.Equal(new[] { "buy.soft.currency.gacha.package 271.83" }, Notified);
        Assert.Equal("300.00", Text("Shop/Lottery/BuyPackage/Cost"));
    }

    [Fact]
    public void OpenAndBuyPanelsFollowThePackageCount()
    {
        // Collects each value sent when a package is opened.
        var opened = Listen<bool>("open.gacha.package");
        Model.GachaPackages = 3;
        Engine.Frame();
        Assert.Equal("3", Text("Shop/Lottery/OpenPackage/Counter"));
        Press("Shop/Lottery/OpenPackage/Submit");
        // Pressing Submit sends false once.
        Assert.Equal(new[] { false }, opened);
        Model.GachaPackages = 0;
        Engine.Frame();
        // With no packages the open panel is hidden and the buy panel shows; the two panels swap
        // as the count crosses zero.
        Assert.False(Find("Shop/Lottery/OpenPackage").activeSelf);
        Assert.True(Find("Shop/Lottery/BuyPackage").activeSelf);
        Model.GachaPackages = 1;
        Engine.Frame();
        Assert.True(Find("Shop/Lottery/OpenPackage").activeSelf);
        Assert.False(Find("Shop/Lottery/BuyPackage").activeSelf);
        // The panel's own button opens a package too, sending a second false.
        Press("Shop/Lottery/OpenPackage");
        Assert.Equal(new[] { false, false }, opened);
    }

    [Fact]
    public void BonusItemIsUsableWhenAllBalancesCoverItAndGoesWhenPressed()
    {
        var item = Scene.Add("ShopBonusItem", Find("Shop").transform);
        var bonus = item.GetComponent<ShopBonusItemView>();
        // Costs are set on the view and balances on Model; the button needs every balance to cover
        // its cost.
        bonus.Description = "Double profit";
        bonus.BigSoftCost = 1000;
        bonus.HardCost = 50;
        bonus.ResetCost = 5;
        Model.SoftVale = 1000;
        // Hard balance 49 is one short of the hard cost 50 while the other two balances match
        // theirs, so the button stays disabled.
        Model.HardValue = 49;
        Model.ResetValue = 5;
        Engine.Frame();
        // Texts are read in hierarchy order: description, big soft cost with two decimals, hard
        // cost, reset cost.
        var texts = item.GetComponentsInChildren<Text>().Select(t => t.text);
        Assert.Equal(new[] { "Double profit", "1000.00", "50", "5" }, texts);
        Assert.False(item.GetComponent<Button>().interactable);
        Model.HardValue = 50;
        Engine.Frame();
        Assert.True(item.GetComponent<Button>().interactable);
        Engine.Press(item);
        Engine.Frame();
        // A destroyed Unity object compares equal to null, so this shows the item removed itself
        // after the press.
        Assert.True(item == null);
    }
}
