/*
 * Shows a level-up hint with the player's localized rank and hard-currency bonus, then hides
 * itself. Start caches the text components and the rank material, then deactivates the object.
 * Show reactivates it and runs a coroutine that fills the texts, waits, plays the exit animation,
 * hides the object and sets the model's IsLevelGained flag.
 */
using System.Collections;
using System.Collections.Generic;
using thelab.mvc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LevelUpHintView : View<Game>
{
    public GameObject RankGO;
    public GameObject LevelGO;

    private TextMeshProUGUI _txtRank;
    private TextMeshProUGUI _txtLevel;
    private Material _txtRankMat;
    private Animator _animator;

    private readonly float _hintDuration = 3f;

    // Use this for initialization
    void Start ()
    {
        _txtRank = RankGO.GetComponent<TextMeshProUGUI>();
        _txtLevel = LevelGO.GetComponent<TextMeshProUGUI>();
        _animator = gameObject.GetComponent<Animator>();

        // Cache the rank text's own material so updateLocale can restore it after a switch away
        // from the Chinese font.
        _txtRankMat = _txtRank.fontMaterial;

        gameObject.SetActive(false);
    }

    public void Show()
    {
        // Activation comes first because Unity cannot start a coroutine on an inactive object.
        gameObject.SetActive(true);        
        StartCoroutine(show());
    }

    private IEnumerator show()
    {
        updateLocale();
        _txtRank.text = Localization.LocalizationManager.Instance.GetLocalizedValue(app.model.PlayerRank);
        // A bonus of 50 shows as "+50".
        _txtLevel.text = "+" + app.model.LevelUpHardCurrencyBonus.ToString();
        gameObject.SetActive(true);

        // The hint stays for 3 seconds, then the exit animation gets half a second before the
        // object is hidden, about 3.5 seconds in all.
        yield return new WaitForSeconds(_hintDuration);
        _animator.Play("exit");
        yield return new WaitForSeconds(0.5f);
        gameObject.SetActive(false);

        app.model.IsLevelGained = true;
    }

    private void updateLocale()
    {
        if(Localization.LocalizationManager.Instance.CurrentLocalization == SystemLanguage.ChineseSimplified)
        {
            _txtRank.font = Localization.LocalizationManager.Instance.ChineseFontAsset;
            _txtRank.fontMaterial = Localization.LocalizationManager.Instance.ChineseFontMaterial;
        }
        else
        {
            _txtRank.font = Localization.LocalizationManager.Instance.DefaultFontAsset;
            _txtRank.fontMaterial = _txtRankMat;
        }
    }


}
