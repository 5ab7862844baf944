/*
 * Shows the subscription offer popup. On Start it hides itself, links the privacy and terms
 * buttons to web pages, and points the VIP button at submit. It also hooks the price and
 * disclaimer texts so that the price token in their localized strings becomes the store price of
 * HotOffers[5]. Each time it is enabled, it picks a first-launch or a regular submit title from
 * the launch count. Submitting requests a purchase of that same offer, and closing broadcasts a
 * hide event. Clicks outside the popup are ignored.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Localization;
using UnityEngine.Purchasing;

public class SubscriptionPopupView : PopUpView
{
    public TextMeshProUGUI TMPPrice, TMPDisclaimer;
    public TextLocalization LocSubmitTitle;
    public Button BtnPrivacy, BtnTerms, BtnVIP;

    private const string SUBMIT_TITLE_FIRST_RUN_KEY = "05_Subscription.Button.Title_FirstTime";
    private const string SUBMIT_TITLE_KEY = "05_Subscription.Button.Title";
    private const string PRICE_REPLACEMENT = "<price>";

    // Use this for initialization
    void Start()
    {
        gameObject.SetActive(false);
        _btnSubmit = SubmitGO.GetComponent<Button>();
        _btnClose = CloseGO.GetComponent<Button>();

        BtnPrivacy.onClick.AddListener(() =>
        {
            Application.OpenURL("http://pritavio.example/privacypolicy.html");
        });
        BtnTerms.onClick.AddListener(() =>
        {
            Application.OpenURL("http://www.pritavio.example/termsofservice.html");
        });
        BtnVIP.onClick.AddListener(onSubmitPressed);

        // setPrice runs after localization on every update of these texts.
        TMPPrice.GetComponent<TextLocalization>().PostProcessText = setPrice;
        TMPDisclaimer.GetComponent<TextLocalization>().PostProcessText = setPrice;
        addListeners();
    }

    void OnEnable()
    {
        // Only a count of exactly 1 counts as the first run; any other value, including 0, uses
        // the regular title.
        if (app.model.NumApplicationLaunces == 1)
        {
            LocSubmitTitle.Key = SUBMIT_TITLE_FIRST_RUN_KEY;
        }
        else
        {
            LocSubmitTitle.Key = SUBMIT_TITLE_KEY;
        }
    }

    public override void ShowMessage()
    {
        base.ShowMessage();

        // hack to update the text after product ids are available
        TMPPrice.GetComponent<TextLocalization>().updateLocalization();
        TMPDisclaimer.GetComponent<TextLocalization>().updateLocalization();
    }

    private string setPrice(string text)
    {
        string subPrice = IAPController.GetLocalizedPrice(app.model.HotOffers[5].StoreId);
        // Replace swaps every "<price>" in the text; text without the token comes back unchanged.
        return text.Replace(PRICE_REPLACEMENT, subPrice);
    }

    protected override void onSubmitPressed()
    {
        base.onSubmitPressed();
        // The buy request uses offer index 5, the same one setPrice reads, so the price shown
        // matches the item bought.
        Messenger.Broadcast<string, IAPController.IAPItem>("buy.iap", app.model.HotOffers[5].StoreId,
                    IAPController.IAPItem.SubscriptionOffer);
    }

    protected override void onClosePressed()
    {
        // The hide event is broadcast before the base close runs.
        Messenger.Broadcast("hide.subscription.offer");
        base.onClosePressed();
    }

    protected override void onPopupBackgroundClicked()
    {
        // don't close popup if clicked outside
    }
}
