/*
 * Runs a three-card lottery popup. ShowMessage builds one card per container: one randomly chosen
 * slot may hold an animal card, and the others hold currency cards drawn by weight from the
 * model's reward list. Taps on a card or on the background tint advance an opened counter through
 * showNextItem. Once three cards are counted, the submit button appears and the tint is rebound to
 * submit. Submitting clears the gacha flag, restores the tint's outside-click listener and
 * destroys the cards. ShiftUp and ShiftDown move the popup 2000 units and back, and Escape submits
 * only when the popup is not shifted and the submit button is showing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LotteryPopupView : PopUpView
{
	public GameObject BGTintGO;
	public GameObject CardsContainerGO;
	public GameObject SubmitButtonContainerGO;

	public GameObject[] CardContainers;

	private Button _btnBGTint;
	private List<GameObject> _cards;

	private Animator _submitButtonAnimator;

	private Vector2 _startPos;

	private int itemsOpened;
	private readonly uint MAX_ITEMS = 3;

	private bool _shiftedUp;
	public bool ShiftedUp { get { return _shiftedUp; } }

	void Start()
	{
		gameObject.SetActive(false);

		_txtSubmit = SubmitGO.GetComponentInChildren<TMPro.TextMeshProUGUI>();
		_btnSubmit = SubmitGO.GetComponent<Button>();
		_btnClose = CloseGO.GetComponent<Button>();
		_btnBGTint = BGTintGO.GetComponent<Button>();

		_submitButtonAnimator = SubmitButtonContainerGO.GetComponent<Animator>();

		addListeners();
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (!_shiftedUp && gameObject.activeSelf && SubmitButtonContainerGO.activeSelf)
			{
				onSubmitPressed();
			}
		}
	}

	public override void ShowMessage()
	{
		SubmitButtonContainerGO.SetActive(false);

		itemsOpened = 0;
		_cards = new List<GameObject>();
		int num = -1;
		GameObject card;
		LotteryRewardData data;
		Big.BigDouble curValue;
		// Integer Range excludes its upper bound, so the pet slot is 0, 1 or 2.
		int petCardId = UnityEngine.Random.Range(0, (int)MAX_ITEMS);
		Debug.Log("_num: " + petCardId);

		for (int i = 0; i < MAX_ITEMS; i++)
		{
			// An animal id is drawn for every slot, but it is used only in the pet slot.
			num = getRandomCardId();

			if (i == petCardId)
			{
				// A value above 0.67 gives roughly a one-in-three chance; a pet card guarantee in
				// the model bypasses the roll.
				if (UnityEngine.Random.value > 0.67f || app.model.IsPetCardGuarantied)
				{
					// If no animal is eligible (id -1), this slot falls through to a currency
					// card.
					if (num > -1)
					{
						card = Instantiate(Resources.Load("AnimalCard")) as GameObject;
						card.GetComponent<AnimalCardView>().Init(num);

						card.GetComponent<Button>().onClick.AddListener(onTapPerformed);
						card.transform.SetParent(CardContainers[i].transform, false);
						card.transform.localScale = new Vector3(1f, 1f, 1f);

						_cards.Add(card);

						continue;
					}
				}
			}

			card = Instantiate(Resources.Load("CurrencyCard")) as GameObject;

			data = getLotteryRewardData();
			curValue = GetCurrencyValue(data);
			
			card.GetComponent<CurrencyCardView>().Init(data.RewardType, curValue);

			card.GetComponent<Button>().onClick.AddListener(onTapPerformed);
			card.transform.SetParent(CardContainers[i].transform, false);
			card.transform.localScale = new Vector3(1f, 1f, 1f);

			_cards.Add(card);
		}

		_animator = gameObject.GetComponent<Animator>();
		if (_animator != null)
		{
			_animator.Play("ShowUp");
		}
		gameObject.SetActive(true);
	}

	protected override void onSubmitPressed()
	{
		app.model.IsGachaActive = false;
		// Undoes ShowSubmitBtn's rebinding so the tint opens cards again on the next showing.
		_btnBGTint.onClick.RemoveAllListeners();
		_btnBGTint.onClick.AddListener(onOutsideCardClick);

		foreach (GameObject item in _cards)
		{
			DestroyImmediate(item);
		}

		base.onSubmitPressed();
	}

	public void showNextItem()
	{
		// Counts one more opened card; from the third onward, every call re-shows the submit
		// button.
		itemsOpened++;
		if (itemsOpened >= MAX_ITEMS)
		{
			ShowSubmitBtn();
		}
	}

	private void ShowSubmitBtn()
	{
		SubmitButtonContainerGO.SetActive(true);
		_btnBGTint.onClick.RemoveAllListeners();
		_btnBGTint.onClick.AddListener(onSubmitPressed);
	}

	protected override void addListeners()
	{
		_btnSubmit.onClick.AddListener(onSubmitPressed);
		_btnClose.onClick.AddListener(onClosePressed);
		_btnBGTint.onClick.AddListener(onOutsideCardClick);
	}

	protected override void removeListeners()
	{
		_btnSubmit.onClick.RemoveAllListeners();
		_btnClose.onClick.RemoveAllListeners();
	}

	void onOutsideCardClick()
	{
		Log("On Outside Card Click", 0);
		// Opens only the first unopened card in container order; the count still advances when all
		// cards are already open.
		foreach (GameObject card in _cards)
		{
			CardView cardView = card.GetComponent<CardView>();
			if (!cardView.IsOpened)
			{
				cardView.onCardPressed();
				break;
			}
		}
		
		showNextItem();
	}

	void onTapPerformed()
	{
		// Taps after three counted cards are ignored.
		if (itemsOpened >= MAX_ITEMS)
		{
			return;
		}
		showNextItem();
		// Depends on the tapped card being the event system's currently selected object.
		EventSystem.current.currentSelectedGameObject.GetComponent<CardView>().onTap.RemoveAllListeners();
	}

	LotteryRewardData getLotteryRewardData()
	{
		// The float total is truncated to int for the draw, so any fractional part is dropped.
		float totalWeights = 0;

		foreach (LotteryRewardData reward in app.model.LotteryRewards)
		{
			totalWeights += reward.Weight;
		}

		// Integer draw in [0, total); with weights 5 and 5, values 0..9 give the first reward for
		// 0..4 and the second for 5..9.
		int randValue = UnityEngine.Random.Range(0, (int)totalWeights);
		float threshold = 0;

		foreach (LotteryRewardData reward in app.model.LotteryRewards)
		{
			threshold += reward.Weight;
			if (randValue < threshold)
			{
				return reward;
			}
		}
		// Null is returned only when the draw matches no reward, for example with an empty list,
		// where Range(0, 0) gives 0 and the loop never runs.
		return null;
	}

	private Big.BigDouble GetCurrencyValue(LotteryRewardData data)
	{
		Debug.Log("Reward Type: " + data.RewardType);
		switch (data.RewardType)
		{
			case "multiplyCoins":
				// Multiplier rewards pay the part above 1x: with Amount 3 and SoftVale 100 the
				// value is 2 × 100 = 200. It is raised to the configured minimum if smaller, then
				// passed through RoundSmall(200).
				Big.BigDouble softCurrency = (data.Amount - 1) * app.model.SoftVale;
				return Big.BigDouble.Max(app.model.MinSoftCurrencyLotteryReward, softCurrency).RoundSmall(200);
			case "multiplyLove":
				Big.BigDouble resCurrency = (data.Amount - 1) * app.model.ResetValue;
				return Big.BigDouble.Max(app.model.MinResetCurrencyLotteryReward, resCurrency).RoundSmall(200);
			case "addToGems":
				return new Big.BigDouble(data.Amount).RoundSmall(200);
			default:
				// Unrecognized reward types yield null.
				return null;
		}
	}

	int getRandomCardId()
	{
		List<AnimalsSettingsData> levelUpAnimals;
		levelUpAnimals = new List<AnimalsSettingsData>();
		for (int i = 0; i < app.model.AnimalsSettings.Count; i++)
		{
			// An animal qualifies while its card total is below the CardsNumber of the last gacha
			// bonus setting; with a last threshold of 50, an animal at 49 qualifies and one at 50
			// does not.
			if (app.model.AnimalsSettings[i].TotalCardsNumber < app.model.GachaBonusSettings[app.model.GachaBonusSettings.Count - 1].CardsNumber)
			{
				levelUpAnimals.Add(app.model.AnimalsSettings[i]);
			}
		}

		if (levelUpAnimals.Count > 0)
		{
			int num = UnityEngine.Random.Range(0, levelUpAnimals.Count);
			return levelUpAnimals[num].Id;
		}

		return -1;
	}
	
	protected override void hide()
	{
		// Also hides the gacha view, not just this popup.
		app.view.HideGachaView();
		gameObject.SetActive(false);
	}
	
	public void ShiftUp()
	{
		if (gameObject.activeInHierarchy)
		{
			RectTransform rt = GetComponent<RectTransform>();
			// Saves the position so ShiftDown can restore it exactly; the _shiftedUp flag stops
			// ShiftDown from applying a stale position.
			_startPos = rt.anchoredPosition;
			rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, rt.anchoredPosition.y + 2000);
			
			_shiftedUp = true;
		}
	}

	public void ShiftDown()
	{
		if (gameObject.activeInHierarchy && _shiftedUp)
		{
			// Re-enables the shared popup tint on the way back.
			app.view.PopupTintImageGO.SetActive(true);
			RectTransform rt = GetComponent<RectTransform>();
			rt.anchoredPosition = _startPos;
			
			_shiftedUp = false;
		}
	}
}
