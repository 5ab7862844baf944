/*
 * Shows or hides a clickable button by checking model flags every frame and playing a show-up or
 * exit state on a child Animator. A click while interactable broadcasts a popup message. Hide
 * turns off clicks and starts a coroutine that sends reward particles toward HardCurrencyGO, plays
 * the exit state, then deactivates the object. Show can stop that last step by clearing the
 * processing flag first.
 */
using UnityEngine;
using System.Collections;
using thelab.mvc;

public class FreeCrystalsButtonView : View<Game>
{
	//GameObjects
	public GameObject HardCurrencyGO;

	private bool _interactable = false;
	private bool _isDisplayed = true;
	private string EXIT_ANIMATION_STATE = "FreeCrystals_Exit";
	private string SHOWUP_ANIMATION_STATE = "FreeCrystals_ShowUp";

	private Animator _animator;
	private RewardView _rewardParticles;

	/// <summary>
	/// While this is true, checkConditions returns false, so Update will not replay the show-up
	/// state during the hide sequence.
	/// </summary>
	private bool _isExitAnimationProcessing = false;
	void Start()
	{
		_animator = GetComponentInChildren<Animator> ();
		_rewardParticles = GetComponentInChildren<RewardView> ();
	}
	void Update()
	{
		bool conditions = checkConditions ();

		// Each transition plays one animation and returns early, so _interactable is updated only
		// on frames with no transition.
		if (conditions && !_isDisplayed) {
			_animator.gameObject.SetActive (true);
			_animator.Play (SHOWUP_ANIMATION_STATE);
			_isDisplayed = true;
			return;
		}
		if (!conditions && _isDisplayed) {
			// This only plays the exit state; the GameObject stays active.
			_animator.Play (EXIT_ANIMATION_STATE);
			_isDisplayed = false;

			return;
		}
		_interactable = conditions;
		return;
	}

	void OnEnable()
	{
		_interactable = true;
	}

	void OnMouseDown()
	{
		if (Input.GetMouseButtonDown (0) && _interactable) {
			Messenger.Broadcast ("show.free.cristaals.popup");
		}
	}
		
	public void Hide()
	{
		
		_interactable = false;
		StartCoroutine (hideCoroutine ());
	}

	public void Show()
	{
		gameObject.SetActive (true);
		StopCoroutine (hideCoroutine ());
		_isExitAnimationProcessing = false;
		bool conditions = checkConditions ();
		_interactable = conditions;
		_isDisplayed = conditions;
		if (_animator != null) {
			_animator.gameObject.SetActive (conditions);
			_animator.Play (SHOWUP_ANIMATION_STATE);
		}
	}

	IEnumerator hideCoroutine()
	{
		_isExitAnimationProcessing = true;

		_rewardParticles.SpawnParticles (transform, HardCurrencyGO.transform, 4);
		yield return new WaitForSeconds (0.5f);
		_animator.Play (EXIT_ANIMATION_STATE);

		yield return new WaitForSeconds (1.2f);
		// This is checked after the 0.5 s + 1.2 s wait, so a Show call during that time keeps the
		// object visible.
		if (_isExitAnimationProcessing)
		{
			gameObject.SetActive(false);
			_isDisplayed = false;
			_isExitAnimationProcessing = false;
		}
	}

	void onPartHit ()
	{

	}

	void onComplete ()
	{
	}

	bool checkConditions ()
	{
		// The button is blocked by any open popup, shop, edit, reset-slots, short-term bonus or
		// gacha mode, or by a hide still in progress.
		return !app.model.IsPopupDisplayed && !app.model.IsShopActive && !app.model.IsEditModeActive && !app.model.IsResetSlotsModeActive && !app.model.IsShortTermBonusActive && !app.model.IsGachaActive && !_isExitAnimationProcessing;
	}
}
