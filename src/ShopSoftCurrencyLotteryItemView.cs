/*
 * Sells a gacha package for soft currency at a cost that grows exponentially with the number
 * already bought. The cost is cached and shown when the view starts, when it is re-enabled and
 * after each purchase. Every frame, all four buttons are interactable only while the balance
 * covers a freshly computed cost. Any of the four buttons sends the buy notification with the
 * cached cost.
 */
using Big;
using thelab.mvc;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ShopSoftCurrencyLotteryItemView : View<Game>
{
	public GameObject SubmitGO;
	public GameObject ItemCostGO;
	public GameObject BgGo;
	public GameObject ItemIconGO;

	private Button _btnSubmit;
	private TextMeshProUGUI _txtItemCost;
	private Button _btnPanel;
	private Button _btnBg;
	private Button _btnItemIcon;

	private BigDouble _currentPackageCost;
	
	void Awake()
	{
		_btnSubmit = SubmitGO.GetComponent<Button>();
		_txtItemCost = ItemCostGO.GetComponent<TextMeshProUGUI>();
		_btnPanel = GetComponent<Button>();
		_btnBg = BgGo.GetComponent<Button>();
		_btnItemIcon = ItemIconGO.GetComponent<Button>();
	}

	void Start()
	{
		refreshCost();
	}

	void Update()
	{
		_btnBg.interactable = _btnItemIcon.interactable = _btnPanel.interactable = _btnSubmit.interactable = app.model.SoftVale >= nextItemCost();
	}

	void OnEnable()
	{
		if (_txtItemCost != null)
		{
			refreshCost();
		}
		
		addListeners();
	}

	void OnDisable()
	{
		removeListeners();
	}

	private void addListeners()
	{
		_btnSubmit.onClick.AddListener(onSubmitPressed);
		_btnPanel.onClick.AddListener(onSubmitPressed);
		_btnBg.onClick.AddListener(onSubmitPressed);
		_btnItemIcon.onClick.AddListener(onSubmitPressed);
	}

	private void removeListeners()
	{
		_btnSubmit.onClick.RemoveAllListeners();
		_btnPanel.onClick.RemoveAllListeners();
		_btnBg.onClick.RemoveAllListeners();
		_btnItemIcon.onClick.RemoveAllListeners();
	}

	private BigDouble nextItemCost()
	{
		// Cost is Multiplier × e^(PowerMultiplier × bought); for example, Multiplier 100,
		// PowerMultiplier 0.1 and 10 bought give 100 × e ≈ 271.8.
		return new BigDouble(app.model.LotterySoftCurrencyProgression.Multiplier * System.Math.Pow(System.Math.E, app.model.LotterySoftCurrencyProgression.PowerMultiplier * app.model.CurrentGachaPackageBought));
	}

	private void refreshCost()
	{
		_currentPackageCost = nextItemCost();
		_txtItemCost.text = BigString.ToString(_currentPackageCost.RoundSmall(200), 2);
	}
	
	private void onSubmitPressed()
	{
		Debug.Log("_currentPackageCost: " + _currentPackageCost);
		Debug.Log("app.model.SoftVale: " + app.model.SoftVale);
		if ( _currentPackageCost > app.model.SoftVale)
		{
			return;
		}
		Notify("buy.soft.currency.gacha.package", _currentPackageCost);
		// The cost is recomputed after Notify, so the cached and shown cost follow any change the
		// buy handler makes to the bought count.
		refreshCost();
	}
}
