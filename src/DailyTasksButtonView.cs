/*
 * Slides the button back to its starting local y, or 500 units below it, with a 0.2 s LeanTween.
 * The move is driven each frame by model flags, which here also need at least 4 maximum active
 * slots.
 */
using UnityEngine;
using thelab.mvc;
using Localization;
using TMPro;

public class DailyTasksButtonView : View<Game> {
	private bool _isDisplayed = false, _flag = false;
    private float _origY;

	private void Start() {
        // Read before Hide moves the button, since Show tweens back to this value.
        _origY = transform.localPosition.y;

        Hide();
	}

	private void Update() {
		_flag =
            app.model.NumMaxActiveSlots >= 4 &&
			app.model.IsUIActive &&
			!app.model.IsEditModeActive &&
			!app.model.IsShortTermBonusActive &&
			!app.model.IsPopupDisplayed &&
			!app.model.IsShopActive;

       if (_flag && !_isDisplayed) {
			Show();
		}

		if (!_flag && _isDisplayed) {
			Hide();
		}
	}

	public void Show() {
        LeanTween.moveLocalY(gameObject, _origY, 0.2f).setEaseOutBack();
        _isDisplayed = true;
    }

	public void Hide() {
        LeanTween.moveLocalY(gameObject, _origY - 500, 0.2f).setEaseInBack();
        _isDisplayed = false;
    }
}
