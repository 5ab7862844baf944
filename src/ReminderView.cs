/*
 * Waits RemindAfterSeconds of accumulated frame time, plays the Animator clip named ClipName, then
 * replays it each time another RemindEverySeconds pass.
 */
using UnityEngine;


public class ReminderView : MonoBehaviour {

	public string ClipName;
	public float RemindAfterSeconds;
	public float RemindEverySeconds;
	private bool _isStarted;
	private float _secondsFromStart;
	private float _secondsFromLastRemind;

	private Animator _animator;

	void Start () {
		_animator = GetComponent<Animator> ();
	}

	void Update () {

		if (!_isStarted) {
			_secondsFromStart += Time.deltaTime;

			if (_secondsFromStart >= RemindAfterSeconds) {
				_isStarted = true;

				_animator.Play (ClipName);
			}
		} else {
			_secondsFromLastRemind += Time.deltaTime;

			if (_secondsFromLastRemind >= RemindEverySeconds) {
				// The counter resets to zero rather than subtracting the interval, so any
				// overshoot past RemindEverySeconds is dropped.
				_secondsFromLastRemind = 0f;
				_animator.Play (ClipName);
			}
		}
	}


}
