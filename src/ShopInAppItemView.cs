/*
 * Shows one in-app purchase offer. Init fills read-only data from ShopInAppBonusesData. Init must
 * be called before Start, because Start builds the caption, crystal icon and price from that data.
 * Start caches the text, button and animator components and keeps the original price font and
 * materials so they can be restored after a Chinese-font swap. It also subscribes to button clicks
 * and LocalizationManager locale changes, and OnDestroy removes both. Each locale change refreshes
 * the caption and price. A click sends a "make.purchase" notification with the store id.
 */
using System.Collections;
using thelab.mvc;
using UnityEngine;
using UnityEngine.UI;
using Localization;

public class ShopInAppItemView : View<Game>
{
    public GameObject                   CaptionGO;
    public GameObject                   SubmitGO;
    public GameObject                   PriceGO;
    public GameObject                   Cristals1500GO;
    public GameObject                   Cristals12000GO;
    public GameObject                   Cristals4000GO;
    public GameObject                   Cristals600GO;
    public GameObject                   Cristals200GO;
    public GameObject                   BgGo;
    public GameObject                   ItemIconGO;

    private Button                      _btnBg;
    private Button                      _btnItemIcon;

    /// <summary>
    /// These fields are written only by Init and are exposed through the getters below.
    /// </summary>
    private uint                        _id;
    private float                       _price;
    private double                      _hardCurrencyBonus;
    private string                      _description;
    private string                      _bundle;
    private string                      _storeId;

    private TMPro.TextMeshProUGUI       _txtCaption;
    private TMPro.TextMeshProUGUI       _txtPrice;
    /// <summary>
    /// This font asset and the two materials below are captured in Start, before any swap, so the
    /// non-Chinese branches can put the originals back.
    /// </summary>
    private TMPro.TMP_FontAsset         _txtPriceFontAsset;
    private Material                    _txtPriceMat;
    private Material                    _txtCaptionMat;
    private Button                      _btnItem;
    private Button                      _btnSubmit;
    // ---------------------------------------------------------- animations ----

    private Animator                    _animator;

    //-- getters
    public uint Id
    {
        get { return _id; }
    }

    public float Price
    {
        get { return _price; }
    }

    public double HardCurrencyBonus {
        get{ return _hardCurrencyBonus;}
    }

    public string Description
    {
        get { return _description; }
    }

    public string Bundle
    {
        get { return _bundle; }
    }

    public string StoreId
    {
        get { return _storeId; }
    }

    //-- MonoBehaviour

    private void Start()
    {
        _txtCaption = CaptionGO.GetComponent<TMPro.TextMeshProUGUI>();
        _txtPrice = PriceGO.GetComponent<TMPro.TextMeshProUGUI>();
        _txtPriceFontAsset = _txtPrice.font;
        _txtPriceMat = _txtPrice.fontMaterial;
        _txtCaptionMat = _txtCaption.fontMaterial;

        _btnItem = gameObject.GetComponent<Button>();
        _btnSubmit = SubmitGO.GetComponent<Button>();

        _btnBg = BgGo.GetComponent<Button>();
        _btnItemIcon = ItemIconGO.GetComponent<Button>();

        _animator = gameObject.GetComponent<Animator>();

        // setCaption goes through updateLocale, which also calls setPrice, so the price is already
        // set before the explicit setPrice below.
        setCaption();
        setType();
        setPrice();

        // This runs last because it registers on buttons that are only fetched above.
        addListeners();
    }

    private void OnDestroy()
    {
        // Unsubscribing from the LocalizationManager singleton stops later locale changes from
        // calling updateLocale on a destroyed view.
        removeListeners();
    }

    //-- public

    public void Init(ShopInAppBonusesData data)
    {
        _id = data.Id;
        _description = data.Description;
        _price = data.Price;
        _hardCurrencyBonus = data.HardCurrency;
        _bundle = data.Bundle;
        _storeId = data.StoreId;
    }

    //-- private

    private void addListeners()
    {
        // The item itself, the submit button and the icon all trigger the same purchase handler.
        _btnItem.onClick.AddListener(onItemPressed);
        _btnSubmit.onClick.AddListener(onItemPressed);
        _btnItemIcon.onClick.AddListener(onItemPressed);

        LocalizationManager.Instance.OnChangeLocale.AddListener(updateLocale);
    }

    private void removeListeners()
    {
        _btnItem.onClick.RemoveAllListeners();
        _btnSubmit.onClick.RemoveAllListeners();
        _btnItemIcon.onClick.RemoveAllListeners();

        LocalizationManager.Instance.OnChangeLocale.RemoveListener(updateLocale);
    }

    /// <summary>
    /// All five icons are hidden first, and then only the one whose amount matches exactly is
    /// shown. For example, 4000 shows Cristals4000GO alone, and a value such as 3000 leaves every
    /// icon hidden.
    /// </summary>
    private void setType()
    {
        Cristals12000GO.SetActive(false);
        Cristals1500GO.SetActive(false);
        Cristals4000GO.SetActive(false);
        Cristals600GO.SetActive(false);
        Cristals200GO.SetActive(false);

        if (_hardCurrencyBonus == 1500)
        {
            Cristals1500GO.SetActive(true);
        }

        if (_hardCurrencyBonus == 12000)
        {
            Cristals12000GO.SetActive(true);
        }

        if (_hardCurrencyBonus == 4000)
        {
            Cristals4000GO.SetActive(true);
        }

        if (_hardCurrencyBonus == 600)
        {
            Cristals600GO.SetActive(true);
        }

        if (_hardCurrencyBonus == 200)
        {
            Cristals200GO.SetActive(true);
        }
    }

    private void setCaption()
    {
        updateLocale();
    }

    private void setPrice()
    {
        // The Chinese font goes on the price only while the IAP controller is uninitialized and
        // the locale is ChineseSimplified. In every other case the font captured in Start is
        // restored. Both branches fetch the same localized price text.
        if (!IAPController.IsInitialized() && LocalizationManager.Instance.CurrentLocalization == SystemLanguage.ChineseSimplified)
        {
            _txtPrice.font = LocalizationManager.Instance.ChineseFontAsset;
            _txtPrice.fontMaterial = LocalizationManager.Instance.ChineseFontMaterial;
            _txtPrice.text = IAPController.GetLocalizedPrice(StoreId);
        }
        else
        {
            _txtPrice.font = _txtPriceFontAsset;
            _txtPrice.fontMaterial = _txtPriceMat;
            _txtPrice.text = IAPController.GetLocalizedPrice(StoreId);
        }
    }

    void onItemPressed()
    {
        // Sends the purchase request right away, without the tap animation used in
        // playItemAnimation.
        Notify("make.purchase", _storeId);
    }

    // play button animation then purchase
    IEnumerator playItemAnimation()
    {
        _animator.Play("ItemShopTap");

        yield return new WaitForSeconds(1);

        Notify("make.purchase", _storeId);
    }

    void updateLocale()
    {
        if (LocalizationManager.Instance.CurrentLocalization == SystemLanguage.ChineseSimplified)
        {
            _txtCaption.font = LocalizationManager.Instance.ChineseFontAsset;
            _txtCaption.fontMaterial = LocalizationManager.Instance.ChineseFontMaterial;
        }
        else
        {
            // The non-Chinese caption font comes from the manager's DefaultFontAsset, while its
            // material is the one cached in Start.
            _txtCaption.font = LocalizationManager.Instance.DefaultFontAsset;
            _txtCaption.fontMaterial = _txtCaptionMat;
        }

        setPrice();

        // _description is a localization key, and the caption shows its translated value.
        _txtCaption.text = LocalizationManager.Instance.GetLocalizedValue(_description);
    }
}
