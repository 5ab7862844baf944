/*
 * Hides the button at start by tweening it 300 units below its recorded local y. Each frame after
 * that, it shows the button only when no subscription is active and the UI is free of edit mode,
 * short-term bonus, popup and shop.
 */
using UnityEngine;
using thelab.mvc;
using Localization;
using TMPro;

public class SubscriptionButtonView : View<Game> {
	private bool _flag = false;
    private float _origY;
    private bool _isDisplayed = true;

	private void Start() {
        // Recorded before Hide moves it, so Show can return here.
        _origY = transform.localPosition.y;

        Hide();
	}

	private void Update() {
		bool canEnableIconFlag =
			!app.model.IsSubscriptionActive &&
			app.model.IsUIActive &&
			!app.model.IsEditModeActive &&
			!app.model.IsShortTermBonusActive &&
			!app.model.IsPopupDisplayed &&
			!app.model.IsShopActive;

		if (canEnableIconFlag && !_isDisplayed) {
			Show();
		} else if (!canEnableIconFlag && _isDisplayed) {
			Hide();
		}
	}

    public void Show() {
        LeanTween.moveLocalY(gameObject, _origY, 0.2f).setEaseOutBack();
        _isDisplayed = true;
    }

	public void Hide() {
        LeanTween.moveLocalY(gameObject, _origY - 300f, 0.2f).setEaseInBack();
        _isDisplayed = false;
    }
}
