/*
 * A hard-currency lottery offer whose cost comes from the model's LotteryHardCurrencyShop entry at
 * Id. Clicks on the panel, submit, icon and background buttons all go to one handler. If HardValue
 * is below the cost, that handler broadcasts a request for the crystals purchase popup. Otherwise
 * it notifies the purchase with Id and GuarantiedPtCard.
 */
using thelab.mvc;
using UnityEngine;
using UnityEngine.UI;

public class ShopHardCurrencyLotteryView : View<Game>
{
    public int      Id;
    public bool     GuarantiedPtCard;

    public GameObject SubmitGO;
    public GameObject CostGO;
    public GameObject BgGo;
    public GameObject ItemIconGO;

    private Button _btnSubmit;
    private Button _btnPanel;
    private TMPro.TextMeshProUGUI  _txtCost;
    private Button _btnBg;
    private Button _btnItemIcon;


    private void Start()
    {
        _btnSubmit = SubmitGO.GetComponent<Button>();
        _btnPanel = GetComponent<Button>();
        _txtCost = CostGO.GetComponent<TMPro.TextMeshProUGUI>();
        _btnBg = BgGo.GetComponent<Button>();
        _btnItemIcon = ItemIconGO.GetComponent<Button>();

        // The cost label is set once in Start, so later changes to this shop entry do not update
        // it.
        _txtCost.text = Big.BigString.ToString(app.model.LotteryHardCurrencyShop[Id].HardCurrency);


        addListeners();
    }

    private void addListeners()
    {
        _btnPanel.onClick.AddListener(onSubmitPressed);
        _btnSubmit.onClick.AddListener(onSubmitPressed);
        _btnItemIcon.onClick.AddListener(onSubmitPressed);
        _btnBg.onClick.AddListener(onSubmitPressed);
    }

    private void removeListeners()
    {
        _btnPanel.onClick.RemoveAllListeners();
        _btnSubmit.onClick.RemoveAllListeners();
        _btnItemIcon.onClick.RemoveAllListeners();
        _btnBg.onClick.RemoveAllListeners();
    }

    void onSubmitPressed()
    {
        // For example, HardValue 50 against a cost of 100 opens the popup and passes the full cost
        // of 100. A HardValue of 100 or more goes on to the purchase.
        if(app.model.HardValue < app.model.LotteryHardCurrencyShop[Id].HardCurrency) {
            Messenger.Broadcast("open.buy.crystals.popup", app.model.LotteryHardCurrencyShop[Id].HardCurrency);
        } else
            Notify("buy.hard.currency.gacha.package", Id, GuarantiedPtCard);
    }
}
