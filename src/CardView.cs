/*
 * Base card view: tapping the card's button marks it opened, plays the open sound, the CardRevert
 * animation and the opening effects, then GetReward fires onTap, which subclasses extend before
 * forwarding.
 */
using thelab.mvc;
using UnityEngine;
using UnityEngine.UI;

using Events = UnityEngine.Events;


public class CardView : View<Game> {

    public Events.UnityEvent onTap;
    /// <summary>
    /// Set on the first tap and never cleared here.
    /// </summary>
    public bool IsOpened;
    public GameObject ContentGO;
    public GameObject OpenCardEffets;

    protected Button _btnThis;
    protected Animator _animator;

    #region UNITY METHODS
    // Use this for initialization
    void Start()
    {
        _btnThis = gameObject.GetComponent<Button>();
        _animator = gameObject.GetComponent<Animator>();
        // A fresh event is created here, so listeners must subscribe after Start has run.
        onTap = new UnityEngine.Events.UnityEvent();
        ContentGO.SetActive(false);
        OpenCardEffets.SetActive(false);
        addListeners();
    }

    void OnDestroy()
    {
        removeListeners();
    }
    #endregion

    #region LISTENER METHODS
    protected virtual void addListeners()
    {
        _btnThis.onClick.AddListener(onCardPressed);
    }

    protected virtual void removeListeners()
    {
        // OnDestroy can run on an object whose Start never ran, which leaves the button unset.
        if (_btnThis != null)
            _btnThis.onClick.RemoveAllListeners();
    }

    public virtual void onCardPressed()
    {
        IsOpened = true;
        AudioManager.Instance.PlaySoundEffect("8.0.0_Cards.Open.Sound", false, false, false);
        _animator.Play("CardRevert");
        OpenCardEffets.SetActive(true);
        GetReward();
    }

    void playOpenCardAnimation()
    {
        _animator.Play("CardRevert");
    }

    #endregion

    public virtual void GetReward()
    {
        onTap.Invoke();
    }
}
