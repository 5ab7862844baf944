/*
 * Cycles an edit multiplier through one, ten, max and back to one on each tap, and broadcasts the
 * new mode. Its own label updates through the same broadcast listener, so a broadcast from any
 * other sender also changes the label. The button slides up to y 0 while edit mode is active and
 * no popup, shop, reset-slots mode or short-term bonus blocks it. Otherwise it slides down to
 * -250.
 */
using UnityEngine;
using thelab.mvc;
using UnityEngine.UI;
using TMPro;

public class EditMultiplierButtonView : View<Game> {
    public GameObject MultiplierGO;

	private Button _btnMultiplier;
	private TextMeshProUGUI _txtMultiplier;

	private EditMultiplierMode _currentMode = EditMultiplierMode.one;

	private bool _isDisplayed = true;

	private void Start() {
		_btnMultiplier = GetComponent<Button>();
		_txtMultiplier = MultiplierGO.GetComponent<TextMeshProUGUI>();
		// Matches the initial mode one before any broadcast arrives.
		_txtMultiplier.text = "1";

		_btnMultiplier.onClick.AddListener(onMultiplierPressed);

		Messenger.AddListener<EditMultiplierMode>("edit.multiplier.changed", onEditMultiplierChanged);
	}

	private void onMultiplierPressed() {
		AudioManager.Instance.PlaySoundEffect("9.0.0_Buttons.Tap");

		switch (_currentMode) {
			case EditMultiplierMode.one:
				_currentMode = EditMultiplierMode.ten;
				break;
			case EditMultiplierMode.ten:
				_currentMode = EditMultiplierMode.max;
				break;
			case EditMultiplierMode.max:
				_currentMode = EditMultiplierMode.one;
				break;
		}

		Messenger.Broadcast("edit.multiplier.changed", _currentMode);
	}

	private void onEditMultiplierChanged(EditMultiplierMode mode) {
		// Shows the enum's underlying number; the max mode replaces it with text.
		_txtMultiplier.text = ((uint)mode).ToString();

		if (mode == EditMultiplierMode.max) {
			_txtMultiplier.text = "MAX";
		}
	}

	private void Update() {
		bool isEditModeActive = app.model.IsEditModeActive && !app.model.IsPopupDisplayed && !app.model.IsShopActive && !app.model.IsResetSlotsModeActive && !app.model.IsShortTermBonusActive;
		
		if (isEditModeActive && !_isDisplayed) {
			Show();
		} else if (!isEditModeActive && _isDisplayed) {
			Hide();
		}
	}

	public void Show() {
        LeanTween.moveLocalY(gameObject, 0, 0.2f).setEaseOutBack();
        _isDisplayed = true;
    }

	public void Hide() {
        LeanTween.moveLocalY(gameObject, -250f, 0.2f);
        _isDisplayed = false;
    }
}
