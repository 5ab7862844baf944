/*
 * Lets the player open a held gacha package. Every frame the counter text mirrors the model's
 * package count. Clicks on the submit button, the panel itself or the item icon all broadcast the
 * same open message. Listeners are attached on enable and cleared on disable, using the buttons
 * that Awake cached.
 */
using thelab.mvc;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ShopOpenLotteryView : View<Game>
{
	public GameObject PackageCounterGO;
	public GameObject SubmitGO;
	public GameObject ItemIconGO;

	private TextMeshProUGUI _txtPackageCounter;
	private Button _btnSubmit;
	private Button _btnPanel;
	private Button _btnItemIcon;

	void Awake()
	{
		_txtPackageCounter = PackageCounterGO.GetComponent<TextMeshProUGUI>();
		_btnSubmit = SubmitGO.GetComponent<Button>();
		_btnPanel = GetComponent<Button>();
		_btnItemIcon = ItemIconGO.GetComponent<Button>();
	}

	void Start()
	{

	}

	void Update()
	{
		_txtPackageCounter.text = app.model.GachaPackages.ToString();
	}

	void OnEnable()
	{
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
		_btnItemIcon.onClick.AddListener(onSubmitPressed);
	}

	private void removeListeners()
	{
		// RemoveAllListeners also clears any other listeners added to these buttons, not only the
		// one added here.
		_btnSubmit.onClick.RemoveAllListeners();
		_btnPanel.onClick.RemoveAllListeners();
		_btnItemIcon.onClick.RemoveAllListeners();
	}
	
	private void onSubmitPressed()
	{
		Messenger.Broadcast<bool>("open.gacha.package", false);
	}
}
