using thelab.mvc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of every pop-up: title, message, submit and close buttons, the tint behind it, and the
/// notification sent when it is submitted. Showing it marks a pop-up displayed and turns the tint on.
/// </summary>
public class PopUpView : View<Game>
{
    public GameObject TitleGO;
    public GameObject MessageTextGO;
    public GameObject MessageImageGO;
    public GameObject SubmitGO;
    public GameObject CloseGO;

    /// <summary>
    /// Sent when the pop-up is submitted; empty sends nothing.
    /// </summary>
    public string CallBackNotification;

    protected TextMeshProUGUI _txtTitle;
    protected TextMeshProUGUI _txtMessage;
    protected TextMeshProUGUI _txtSubmit;
    protected Image _imgMessage;
    protected Button _btnSubmit;
    protected Button _btnClose;
    protected Button _btnTint;
    protected Animator _animator;

    // Used by pop-ups that have no Start of their own.
    void Start()
    {
        _txtTitle = TitleGO.GetComponentInChildren<TextMeshProUGUI>();
        _txtMessage = MessageTextGO.GetComponentInChildren<TextMeshProUGUI>();
        _imgMessage = MessageImageGO.GetComponentInChildren<Image>();
        _txtSubmit = SubmitGO.GetComponentInChildren<TextMeshProUGUI>();
        _btnSubmit = SubmitGO.GetComponent<Button>();
        _btnClose = CloseGO.GetComponent<Button>();
        _animator = GetComponent<Animator>();

        // Starts hidden until ShowMessage.
        gameObject.SetActive(false);
        addListeners();
    }

    protected virtual void addListeners()
    {
        _btnSubmit.onClick.AddListener(onSubmitPressed);
        _btnClose.onClick.AddListener(onClosePressed);
        // Only pop-ups that look up their tint get background taps.
        if (_btnTint != null)
            _btnTint.onClick.AddListener(onPopupBackgroundClicked);
    }

    protected virtual void removeListeners()
    {
        _btnSubmit.onClick.RemoveAllListeners();
        _btnClose.onClick.RemoveAllListeners();
    }

    public virtual void ShowMessage()
    {
        gameObject.SetActive(true);
        app.model.IsPopupDisplayed = true;
        app.view.PopUpContainerView.ShowPopup();
    }

    public void Hide()
    {
        app.model.IsPopupDisplayed = false;
        hide();
    }

    /// <summary>
    /// The tint stays on while the gacha view is showing, as PopUpContainerView.HideAll does.
    /// </summary>
    protected virtual void hide()
    {
        gameObject.SetActive(false);
        app.model.IsPopupDisplayed = false;
        if (!app.view.GachaView.gameObject.activeSelf)
            app.view.PopUpContainerView.HideTintImage();
    }

    protected virtual void onSubmitPressed()
    {
        if (!string.IsNullOrEmpty(CallBackNotification))
            Notify(CallBackNotification);
        Hide();
    }

    protected virtual void onClosePressed()
    {
        Hide();
    }

    protected virtual void onPopupBackgroundClicked()
    {
        onClosePressed();
    }
}
