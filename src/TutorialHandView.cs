/*
 * Shows and hides an animated tutorial hand around the player's touches. The first touch plays the
 * exit animation, and once 2.5 seconds pass with no touch the show-up animation plays again; on
 * completing show-up, the step's own hand animation plays from the model's tutorial settings.
 * IsDisplayed tracks which of the two was last requested.
 */
using UnityEngine;
using thelab.mvc;

public class TutorialHandView : View<Game>
{
    Animator _animator;

    private bool _isScreenTouched = false;
    public bool UseTouchDelay = true;
    private readonly string SHOWUP_ANIMATION = "ShowUp";
    private readonly string EXIT_ANIMATION = "Exit";
    public bool IsDisplayed = false;
    
    float _seconds = 0;
    float _maxSeconds = 2.5f;
    GameObject _pointObject;

    public bool IsScreenTouched
    {
        set { _isScreenTouched = value; }
    }


    public float AnimationSpeed
    {
        set { _animator.speed=value; }
    }

    public GameObject PointObject
    {
        get { return _pointObject; }
        set
        {
            _pointObject = value;
        }
    }

    // Use this for initialization
    void Awake()
    {
        _animator = GetComponent<Animator>();
        _isScreenTouched = false;
        _seconds = 0;
    }

    void Start()
    {
        
    }

    void Update()
    {
        // With the delay turned off or on a first run, touches neither hide nor bring back the
        // hand.
        if (!UseTouchDelay || app.model.IsFirstRun) return;

        if (Input.touchCount > 0)
        {
            if (!_isScreenTouched)
            {
                PlayExitAnimation();
                _isScreenTouched = true;
            }
            // Any touch, including a held one, restarts the countdown, so the hand returns 2.5
            // seconds after the last touch ends.
            _seconds = 0;
        }

        if (_isScreenTouched)
        {
            _seconds += Time.deltaTime;


            // With delta times of about 0.5 seconds, the fifth frame after release reaches 2.5 and
            // shows the hand.
            if (_seconds >= _maxSeconds)
            {
                PlayShowUpAnimation();
                _isScreenTouched = false;
                _seconds = 0;
            }
        }
    }

    void OnEnable()
    {
        Debug.Log("HAND ENABLED!!!!!!!!!!!!!!!!!!");
    }

    public void PlayShowUpAnimation()
    {
        IsDisplayed = true;

        _animator.Play(SHOWUP_ANIMATION);
    }

    public void onShowUpAnimationComplete()
    {
        // Picks the animation by CurrentTutorialStep, which must be a valid index into
        // TutorialSettings.
        PlayAnimation(app.model.TutorialSettings[app.model.CurrentTutorialStep].HandAnimation);
    }

    public void PlayExitAnimation()
    {
        IsDisplayed = false;

        _animator.Play(EXIT_ANIMATION);
    }

    public void PlayAnimation(string animation){
        _animator.Play(animation);
    }
}
