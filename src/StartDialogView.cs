/*
 * Steps an introductory dialog through its animations, advancing on a finished touch or after four
 * seconds, then plays an exit animation and closes itself. Closing, whether from the submit button
 * or the end of the steps, removes the button listener, notifies the app, deactivates the object
 * and broadcasts popup.close.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using thelab.mvc;

/// <summary>	A start dialog view. </summary>
public class StartDialogView : View<Game>
{

	public GameObject SubmitGO;
	public GameObject Dialog1GO;
	public GameObject Dialog2GO;
	public GameObject Dialog3GO;

	Animator _animator;
	Button _btnSubmit;

	float _seconds = 0;
	/// <summary>
	/// Starts at 1 and is incremented before the switch, so the first advance plays Dialog2.
	/// </summary>
	int _currentStep = 1;
	float _stepSeconds = 4;

    private void Start()
    {
		_animator = GetComponent<Animator>();
		_btnSubmit = SubmitGO.GetComponentInChildren<Button>();
		
		addListeners ();

		app.view.HideTint ();
    }

	void Update()
	{
		if (Input.touchCount > 0)
        {
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			   showNextDialogStep();
         }

		_seconds += Time.deltaTime;

		// Each advance resets the timer, so the four seconds count from the latest step or tap.
		if (_seconds >= _stepSeconds) 
		{
			showNextDialogStep ();
		}
	}
	/// <summary>	Adds the listeners. </summary>
	void addListeners()
	{
		_btnSubmit.onClick.AddListener(onSubmitPressed);
	}
	/// <summary>	Removes the listeners. </summary>
	void removeListeners()
    {
		_btnSubmit.onClick.RemoveAllListeners();
	}
	void showNextDialogStep()
	{
		// Reset seconds
		_seconds = 0;
		_currentStep ++;

		// Values past 4 match no case and do nothing, so taps during the exit delay have no
		// effect.
		switch (_currentStep)
		{
		case 1:
			_animator.Play("Dialog1");
			break;
		case 2:
			_animator.Play("Dialog2");
			break;
		case 3:
			_animator.Play("Dialog3");
			break;
		case 4:
			StartCoroutine(playExitAnimation());
			break;
		}
	}
	/// <summary>	Executes the exit animation operation. </summary>
	/// <returns>	An IEnumerator. </returns>
	IEnumerator playExitAnimation()
	{
		_animator.Play ("exit");

		// Waits for the exit clip before closing.
		yield return new WaitForSeconds (0.35f);

		onSubmitPressed ();

		yield return null;
	}

	void onSubmitPressed()
	{
		removeListeners();
		Notify("start.dialog.complete");
		// Deactivating the object stops Update, ending further step changes.
		gameObject.SetActive(false);
		Messenger.Broadcast("popup.close");
	}

}
