/*
 * Fills in the profit from the short time bonus each time the popup opens. Unlike the other
 * popups, it also assigns a button on a tint image child.
 */
using Big;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class STBFinishPopUpView : PopUpView
{
    public GameObject ProfitGO;

    private TextMeshProUGUI _txtProfit;

    void Start()
    {
        gameObject.SetActive(false);

        _txtTitle = TitleGO.GetComponent<TextMeshProUGUI>();
        _txtMessage = MessageTextGO.GetComponentInChildren<TextMeshProUGUI>();
        _imgMessage = MessageImageGO.GetComponentInChildren<Image>();
        _txtSubmit = SubmitGO.GetComponentInChildren<TextMeshProUGUI>();
        _btnSubmit = SubmitGO.GetComponent<Button>();
        _btnClose = CloseGO.GetComponent<Button>();
        _txtProfit = ProfitGO.GetComponent<TextMeshProUGUI>();

        // Transform.Find without a path matches only a direct child named imgTint, and _btnTint is
        // set before addListeners runs.
        var tintImage = transform.Find("imgTint").gameObject;
        _btnTint = tintImage.GetComponent<Button>();
        addListeners();
    }

    public override void ShowMessage()
    {
        _txtProfit.text = app.model.ShortTimeBonusProfit.ToString(2);
        base.ShowMessage();
    }
}
