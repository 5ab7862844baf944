/*
 * Writes the model's idle income speed into a label each frame, formatted by BigString with 2 as
 * the second argument and followed by "/" and a localized minutes suffix. At start and on each
 * locale change, Simplified Chinese gets the Chinese font asset and material. Other locales
 * restore the default font and the material saved at start, and the suffix is reloaded. Tapping
 * broadcasts a hint request.
 */
using UnityEngine;
using thelab.mvc;
using Localization;
using TMPro;
using UnityEngine.UI;
using Big;

public class IdleIncomeSpeedView : View<Game> {
	public GameObject IdleIncomeSpeedGO;

	private TextMeshProUGUI _txtIdleIncomeView;
	private Button _btnHint;

	private Material _txtIdleIncomeMat;

	private string _min;

	private readonly string MINUTES_LOCALIZATION_KEY = "01.3_Ingame_hints.IdleIncome.MinutesShort";

	private void Start() {
		_txtIdleIncomeView = IdleIncomeSpeedGO.GetComponent<TextMeshProUGUI>();
		// Saved before any swap so it can be restored when leaving Chinese.
		_txtIdleIncomeMat = _txtIdleIncomeView.fontMaterial;
		_btnHint = GetComponent<Button>();

		addListeners();
		// Called directly so _min is set before the first Update; otherwise the suffix stays empty
		// until a locale change.
		updateLocale();
	}

	private void Update() {
		_txtIdleIncomeView.text = BigString.ToString(app.model.IdleIncomeSpeed, 2) + "/" + _min;
	}

	private void addListeners() {
		_btnHint.onClick.AddListener(onHintPressed);

		LocalizationManager.Instance.OnChangeLocale.AddListener(updateLocale);
	}

	private void onHintPressed() {
		Messenger.Broadcast("show.idle.income.hint");
	}

	private void updateLocale() {
		if (LocalizationManager.Instance.CurrentLocalization == SystemLanguage.ChineseSimplified) {
			_txtIdleIncomeView.font = LocalizationManager.Instance.ChineseFontAsset;
			_txtIdleIncomeView.fontMaterial = LocalizationManager.Instance.ChineseFontMaterial;
		} else {
			_txtIdleIncomeView.font = LocalizationManager.Instance.DefaultFontAsset;
			_txtIdleIncomeView.fontMaterial = _txtIdleIncomeMat;
		}

		_min = LocalizationManager.Instance.GetLocalizedValue(MINUTES_LOCALIZATION_KEY);
	}
}
