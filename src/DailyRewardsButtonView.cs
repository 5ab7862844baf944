/*
 * Each frame, shows or hides a button from the model's UI flags, playing an animator state when an
 * Animator exists or else toggling the GameObject. While shown, it also moves its parent near the
 * canvas bottom according to the active slot count. A tutorial-step message can reactivate the
 * object.
 */
using UnityEngine;
using thelab.mvc;
using Localization;
using TMPro;

public class DailyRewardsButtonView : View<Game> {
	private Animator _animator;
	private float _parentY;

	private readonly string SHOWUP_ANIMATION = "ResetBtnShowUp";
	private readonly string EXIT_ANIMATION = "ResetBtnExit";

	/// <summary>
	/// Starts true, so if the flags are already off on the first frame, Hide runs at once.
	/// </summary>
	private bool _isDisplayed = true;

	private void Start() {
		_animator = GetComponent<Animator>();

		Messenger.AddListener<int>("complete.tutorial.step", onCompleteTutorialStep);
	}

	private void Update() {
		bool canEnableIconFlag =
			app.model.IsUIActive &&
			!app.model.IsEditModeActive &&
			!app.model.IsShortTermBonusActive &&
			!app.model.IsPopupDisplayed &&
			!app.model.IsShopActive;

		// The position is adjusted only while displayed; 6 or more active slots raise the parent.
		if(_isDisplayed){
			if (app.model.NumActiveSlots >= 6)
				SetHighPosition();
			else
				SetLowPosition();
		}

		if (canEnableIconFlag && !_isDisplayed) {
			Show();
		} else if(!canEnableIconFlag && _isDisplayed){
			Hide();
		}
	}

	private void onCompleteTutorialStep(int stepId) {
		// Only step 10 reactivates the object; other steps are ignored.
		if (stepId == 10){
			gameObject.SetActive(true);
		}
	}

	private void Show() {
		_isDisplayed = true;

		if (_animator != null)
			_animator.Play(SHOWUP_ANIMATION);
		else
			gameObject.SetActive(true);
	}

	private void Hide() {
		_isDisplayed = false;

		if (_animator != null)
			_animator.Play(EXIT_ANIMATION);
		else
			gameObject.SetActive(false);
	}

	private void SetHighPosition() {
        RectTransform canvasRect = app.view.gameObject.GetComponent<RectTransform>();
        Vector3 vector = transform.parent.localPosition;

        // For a canvas height of 1920, y = -960 + 165 = -795, while the low position gives -1019,
        // 224 units lower. The x value is kept and z is set to 0.
        transform.parent.localPosition = new Vector3(vector.x, -(canvasRect.rect.height / 2f) + 165f, 0f);
    }

    private void SetLowPosition() {
        RectTransform canvasRect = app.view.gameObject.GetComponent<RectTransform>();
        Vector3 vector = transform.parent.localPosition;

        transform.parent.localPosition = new Vector3(vector.x, -(canvasRect.rect.height / 2f) - 59f, 0f);
    }
}
