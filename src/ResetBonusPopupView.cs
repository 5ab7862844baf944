/*
 * Shows the reset bonus once a progress reset finishes, with the reset count in the title and the
 * total bonus percent in the body. It then starts a new round, leaves reset mode, and closes
 * itself after a delay, sometimes granting a gacha package. The title font is switched for
 * Simplified Chinese and restored for every other language.
 */
using System.Collections;
using System.Collections.Generic;
using Big;
using Localization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ResetBonusPopupView : PopUpView
{
    public GameObject PersentBonusGO;

    private TextMeshProUGUI _txtPersentBonus;

    /// <summary>
    /// Caches the prefab's title material so updateLocale can put it back after the Chinese
    /// material has been applied.
    /// </summary>
    private Material _txtTitleMat;

    private readonly string TITLE_LOCALE_KEY = "03.4_Reset Progress_Bonus.Title";
    private readonly string RESET_PERSENT_KEY = string.Empty;

    /// <summary>
    /// Time in seconds between the new-round broadcast and the automatic close.
    /// </summary>
    private readonly float DELAY = 2.5f;

    void Start()
    {
        gameObject.SetActive(false);
        _txtTitle = TitleGO.GetComponentInChildren<TextMeshProUGUI>();
        _txtMessage = MessageTextGO.GetComponentInChildren<TextMeshProUGUI>();
        _imgMessage = MessageImageGO.GetComponentInChildren<Image>();
        _txtSubmit = SubmitGO.GetComponentInChildren<TextMeshProUGUI>();
        _btnSubmit = SubmitGO.GetComponent<Button>();
        _btnClose = CloseGO.GetComponent<Button>();
        // This must be read before updateLocale runs, because updateLocale may overwrite
        // fontMaterial.
        _txtTitleMat = _txtTitle.fontMaterial;
        _txtPersentBonus = PersentBonusGO.GetComponent<TextMeshProUGUI>();
        updateLocale();
        addListeners();
    }

    public override void ShowMessage()
    {
        updateLocale();
        _txtPersentBonus.text = app.model.TotalResetBonusPersent.ToString(2) + "%";
        base.ShowMessage();
        app.model.IsResetSlotsModeActive = false;
        StartCoroutine(close());
    }

    private IEnumerator close()
    {
        // The new round starts at once, and only the package roll and the hide wait for DELAY.
        Messenger.Broadcast("start.new.round");
        yield return new WaitForSeconds(DELAY);
        // A package is granted when it is guaranteed; otherwise Random.value, which lies in 0..1,
        // must fall below the chance, so a chance of 0.25 grants one on about a quarter of closes.
        if (app.model.GuarantiedPackageFromAnyBoost || 
            Random.value < app.model.PackageFromBoostChance)
        {
            Notify("add.gacha.package", 1);
        }
        hide();
    }

    private void updateLocale()
    {
        if (LocalizationManager.Instance.CurrentLocalization == SystemLanguage.ChineseSimplified)
        {
            _txtTitle.font = LocalizationManager.Instance.ChineseFontAsset;
            _txtTitle.fontMaterial = LocalizationManager.Instance.ChineseFontMaterial;
        }
        else
        {
            _txtTitle.font = LocalizationManager.Instance.DefaultFontAsset;
            _txtTitle.fontMaterial = _txtTitleMat;
        }
        // Replaces the <TotalResetNumber> placeholder with the reset count, converted to BigDouble
        // so it uses the same ToString(2) formatting as the percent.
        _txtTitle.text = LocalizationManager.Instance.GetLocalizedValue(TITLE_LOCALE_KEY).Replace("<TotalResetNumber>", ((BigDouble)app.model.CurrentResetNumber).ToString(2));
    }
}
