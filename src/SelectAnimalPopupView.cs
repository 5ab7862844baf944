/*
 * Popup that offers a choice between two animals for the slot being activated. ShowMessage
 * collects the animals whose SlotId matches the model's current activation id, initialises both
 * card views from the first two, and shows the popup through the base class. Pressing an active
 * card broadcasts ACTIVATE_SLOT with the slot id and that animal's id, then takes the base submit
 * path. The submit button shows the dashboard before the base submit. Each enable fades the hint
 * text in from transparent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectAnimalPopupView : PopUpView
{
	public GameObject Card_0;
	public GameObject Card_1;
	public GameObject HintGO;
	public GameObject SubmitContainerGO;

	private LevelupAnimalCardView _cardView_0;
	private LevelupAnimalCardView _cardView_1;
	private Button _btnCard1;
	private Button _btnCard2;
	private TMPro.TextMeshProUGUI _tmpHint;
	private RectTransform _rtHint;

	private List<AnimalsSettingsData> _animals;

	private void Awake()
	{
		// Fetched in Awake so the tint button exists when Start's addListeners attaches the close
		// handler to it.
		GameObject imgTint = transform.Find("imgTint").gameObject;
		_btnTint = imgTint.GetComponent<Button>();
	}

	void Start()
	{
		SubmitContainerGO.SetActive(false);

		_txtTitle = TitleGO.GetComponent<TMPro.TextMeshProUGUI>();
		
		_btnSubmit = SubmitGO.GetComponent<Button>();
		_btnClose = CloseGO.GetComponent<Button>();

		_btnCard1 = Card_0.GetComponent<Button>();
		_btnCard2 = Card_1.GetComponent<Button>();

		_cardView_0 = Card_0.GetComponent<LevelupAnimalCardView>();
		_cardView_1 = Card_1.GetComponent<LevelupAnimalCardView>();

		addListeners();
	}

	private void OnEnable()
	{
		// Components are fetched on the first enable only, since OnEnable can run before Start.
		if (_tmpHint == null && _rtHint == null)
		{
			_tmpHint = HintGO.GetComponent<TMPro.TextMeshProUGUI>();
			_rtHint = HintGO.GetComponent<RectTransform>();
		}

		_tmpHint.color = new Color(_tmpHint.color.r, _tmpHint.color.g, _tmpHint.color.b, 0.0f);
		// Alpha goes from 0 to 1 over 0.3 s after a 0.25 s delay with cubic ease-in, applied
		// through updateHintAlpha.
		LeanTween.value(HintGO, 0.0f, 1.0f, 0.3f).setEaseInCubic().setDelay(0.25f).setOnUpdate(updateHintAlpha);
	}

	void updateHintAlpha(float value)
	{
		_tmpHint.color = new Color(_tmpHint.color.r, _tmpHint.color.g, _tmpHint.color.b, value);
	}

	protected override void addListeners()
	{
		_btnSubmit.onClick.AddListener(onSubmitPressed);
		_btnClose.onClick.AddListener(onClosePressed);
		_btnTint.onClick.AddListener(onClosePressed);

		_btnCard1.onClick.AddListener(onCard1Pressed);
		_btnCard2.onClick.AddListener(onCard2Pressed);
	}

	protected override void removeListeners()
	{
		_btnSubmit.onClick.RemoveAllListeners();
	}
	
	public override void ShowMessage()
	{
		SubmitContainerGO.SetActive(false);

		_animals = new List<AnimalsSettingsData>();

		for (int i = 0; i < app.model.AnimalsSettings.Count; i++)
		{
			if (app.model.AnimalsSettings[i].SlotId == app.model.CurrentSlotActivationId)
				_animals.Add(app.model.AnimalsSettings[i]);
		}
		
		_cardView_0 = Card_0.GetComponent<LevelupAnimalCardView>();
		_cardView_1 = Card_1.GetComponent<LevelupAnimalCardView>();
		
		// Needs at least two matching animals; the list keeps settings order, so the first two
		// found fill the cards.
		_cardView_0.Init(_animals[0].Id, true);
		_cardView_1.Init(_animals[1].Id, true);
		
		base.ShowMessage();
	}

	private IEnumerator ShowSubmitButton()
	{
		yield return new WaitForSeconds(2.2f);
		SubmitContainerGO.SetActive(true);
	}

	void onCard1Pressed()
	{
		// Taps on an inactive card do nothing.
		if (!_cardView_0.isActive)
			return;

		Messenger.Broadcast<uint, int>(SlotEvents.ACTIVATE_SLOT, (uint)app.model.CurrentSlotActivationId, _animals[0].Id);
		// Calls the base submit directly, skipping this class's override, so a card pick does not
		// show the dashboard.
		base.onSubmitPressed();
	}

	void onCard2Pressed()
	{
		if (!_cardView_1.isActive)
			return;

		Messenger.Broadcast<uint, int>(SlotEvents.ACTIVATE_SLOT, (uint)app.model.CurrentSlotActivationId, _animals[1].Id);
		base.onSubmitPressed();
	}

	protected override void onSubmitPressed()
	{
		app.view.ShowDashboard();
		base.onSubmitPressed();
	}
}
