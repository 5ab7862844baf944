/*
 * Popup that shows a localized long-term bonus message and a live countdown of the bonus duration.
 * Start hides the object, caches its text, image and button components, fills in the message and
 * subscribes to locale changes. Update then rewrites the remaining time on every frame. Both
 * buttons send the same boost-complete notification. They differ only in whether notification
 * registration is sent or cancelled, and the order of the two sends, before the base popup
 * handling runs.
 */
using Localization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LTBNotifyPopupView : PopUpView
{
	public GameObject TimeRemainGO;
	
	private Text _txtTimeRemain;
	private readonly string MAIN_TEXT_LOCALE_KEY = "06.3_Long Bonus_Notify.Text";

	private Material _txtMessageMat;

	void Start()
	{
		gameObject.SetActive(false);

		_txtTitle = TitleGO.GetComponent<TMPro.TextMeshProUGUI>();
		_txtMessage = MessageTextGO.GetComponentInChildren<TMPro.TextMeshProUGUI>();
		_imgMessage = MessageImageGO.GetComponentInChildren<Image>();
		_txtSubmit = SubmitGO.GetComponentInChildren<TMPro.TextMeshProUGUI>();

		_btnSubmit = SubmitGO.GetComponent<Button>();
		_btnClose = CloseGO.GetComponent<Button>();

		_txtTimeRemain = TimeRemainGO.GetComponent<Text>();
		// Keeps the scene-assigned font material so updateLocale can restore it when switching
		// away from Simplified Chinese.
		_txtMessageMat = _txtMessage.fontMaterial;

		// Runs once before the listener is added, so the text is correct from the first showing.
		updateLocale();
		LocalizationManager.Instance.OnChangeLocale.AddListener(updateLocale);
		addListeners();
	}

	void Update()
	{
		_txtTimeRemain.text = Utility.SecondsToString(app.model.LongTermBonusDuration);
	}

	protected override void onClosePressed()
	{
		Notify("extend.longtem.boost.complete");
		Notify("register.for.notyfications.cancelled", "LongBonus");
		
		base.onClosePressed();
	}

	protected override void onSubmitPressed()
	{
		Notify("register.for.notyfications", "LongBonus");
		Notify("extend.longtem.boost.complete");
		
		base.onSubmitPressed();
	}

	void updateLocale()
	{
		if (LocalizationManager.Instance.CurrentLocalization == SystemLanguage.ChineseSimplified)
		{
			_txtMessage.font = LocalizationManager.Instance.ChineseFontAsset;
			_txtMessage.fontMaterial = LocalizationManager.Instance.ChineseFontMaterial;
		}
		else
		{
			_txtMessage.font = LocalizationManager.Instance.DefaultFontAsset;
			_txtMessage.fontMaterial = _txtMessageMat;
		}
		
		// The placeholder becomes the product of the two multipliers; for example, 3 and 2 show as
		// 6.
		_txtMessage.text = LocalizationManager.Instance.GetLocalizedValue(MAIN_TEXT_LOCALE_KEY).Replace("<LongBonus>", (app.model.IngameBonusData.LongTermBonusMultiplier * app.model.AdditionalLongTermBoostMultiplier).ToString());
	}
}
