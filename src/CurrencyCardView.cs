/*
 * Currency reward card: Init picks which currency icon to show and which Messenger notification to
 * send from the reward type string, and writes the amount as text. When the card is tapped,
 * GetReward broadcasts the amount under that notification and then fires the base onTap event.
 */
using Big;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

using Events = UnityEngine.Events;


public class CurrencyCardView : CardView {

    public GameObject SoftCurrencyIconGO;
    public GameObject HardCurrencyIconGO;
    public GameObject ResetCurrencyIconGO;
    public GameObject CurrencyAmountGO;

    private TextMeshProUGUI _txtCurrencyAmount;
    private string _rewardType;
    private BigDouble _rewardAmount;

    private string _callBackNotification;

    #region UNITY METHODS
    // Use this for initialization
    void Start()
    {
        // This Start is used instead of the base one, so it repeats that setup and also caches the
        // amount label.
        _btnThis = gameObject.GetComponent<Button>();
        _txtCurrencyAmount = CurrencyAmountGO.GetComponent<TextMeshProUGUI>();
        _animator = gameObject.GetComponent<Animator>();
        onTap = new UnityEngine.Events.UnityEvent();
        ContentGO.SetActive(false);
        OpenCardEffets.SetActive(false);
        addListeners();
    }

    public void Init(string rewardType,
        BigDouble rewardAmount)
    {
        _rewardType = rewardType;
        _rewardAmount = rewardAmount;

        Debug.Log("rewardType: " + rewardType);
        // A type other than the three cases shows no icon and leaves the notification unset.
        switch(_rewardType)
        {
            case "multiplyLove":
                ResetCurrencyIconGO.SetActive(true);
                _callBackNotification = GachaEvents.GACHA_GET_RESET_CURRENCY;
                break;
            case "multiplyCoins":
                SoftCurrencyIconGO.SetActive(true);
                _callBackNotification = GachaEvents.GACHA_GET_SOFT_CURRENCY;
                break;
            case "addToGems":
                HardCurrencyIconGO.SetActive(true);
                _callBackNotification = GachaEvents.GACHA_GET_HARD_CURRENCY;
                break;
        }
        _txtCurrencyAmount = CurrencyAmountGO.GetComponent<TextMeshProUGUI>();
        _txtCurrencyAmount.text = BigString.ToString(_rewardAmount, 2);
    }

    #endregion

    #region LISTENER METHODS

    public override void GetReward()
    {
        // Removing the button listeners first means a later tap cannot broadcast the same reward
        // twice.
        removeListeners();
        Messenger.Broadcast<BigDouble>(_callBackNotification, _rewardAmount);
        base.GetReward();
    }

    #endregion
}
