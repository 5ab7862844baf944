/*
 * Explains the reset bonus by showing the per-slot percent, rounded to a whole number, and the
 * total percent. It hides the shop while open and either shifts the gacha view up or hides the
 * other popups. Closing or submitting brings back the shop if the model marks it active, shifts
 * the gacha view down, and shows the dashboard.
 */
using Big;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ResetHintPopupView : PopUpView
{
    public GameObject SlotPersentGO;

    public GameObject TotalPersentGO;

    private TextMeshProUGUI _txtSlotPersent;
    private TextMeshProUGUI _txtTotalPersent;

    void Start()
    {
        gameObject.SetActive(false);
        // The title text sits on TitleGO itself, not on a child as in the bonus popup.
        _txtTitle = TitleGO.GetComponent<TextMeshProUGUI>();
        _txtMessage = MessageTextGO.GetComponentInChildren<TextMeshProUGUI>();
        _imgMessage = MessageImageGO.GetComponentInChildren<Image>();
        _txtSubmit = SubmitGO.GetComponentInChildren<TextMeshProUGUI>();
        _btnSubmit = SubmitGO.GetComponent<Button>();
        _btnClose = CloseGO.GetComponent<Button>();
        _txtSlotPersent = SlotPersentGO.GetComponent<TextMeshProUGUI>();
        _txtTotalPersent = TotalPersentGO.GetComponent<TextMeshProUGUI>();
        addListeners();
    }

    public override void ShowMessage()
    {
        // Math.Round sends midpoints to the even number, so 1.5 + 1.0 shows "2%" but 2.0 + 1.5
        // shows "4%".
        _txtSlotPersent.text = System.Math.Round(app.model.BaseResetBonusPersent + app.model.AdditionalResetBonusPersent).ToString() + "%";
        _txtTotalPersent.text = app.model.TotalResetBonusPersent.ToString(2) + "%";

        app.view.ShopView.HideShop();
        // HideAll is skipped while the gacha view is active, so other popups stay open and the
        // gacha view moves up.
        if (app.view.GachaView.gameObject.activeSelf)
        {
            app.view.GachaView.ShiftUp();
        }
        else
        {
            app.view.PopUpContainerView.HideAll();
        }
        
        base.ShowMessage();
    }

    protected override void onClosePressed()
    {
        // HideShop ran in ShowMessage, so the shop is shown again only when the model still marks
        // it active.
        if (app.model.IsShopActive)
        {
            app.view.ShopView.ShowShop();
        }

        if (app.view.GachaView.gameObject.activeSelf)
        {
            app.view.GachaView.ShiftDown();
        }
        app.view.ShowDashboard();
        base.onClosePressed();
    }

    protected override void onSubmitPressed()
    {
        if (app.model.IsShopActive)
        {
            app.view.ShopView.ShowShop();
        }
        // Here the base handling runs before the gacha shift and dashboard, while onClosePressed
        // calls it last.
        base.onSubmitPressed();
        if (app.view.GachaView.gameObject.activeSelf)
        {
            app.view.GachaView.ShiftDown();
        }
        app.view.ShowDashboard();
    }
}
