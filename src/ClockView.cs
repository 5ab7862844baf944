/*
 * Each frame decides whether the clock is usable, then sets its animation to Idle when usable and
 * time rewind is active, or to Inactive when not usable. A click while usable broadcasts the free
 * time skip popup message.
 */
using UnityEngine;
using UnityEngine.UI;
using thelab.mvc;

public class ClockView : View<Game> {

    Animator _animator;
    string _animationState;
    private readonly string INACTIVE_ANIMATION_STATE = "Inactive";
    private readonly string IDLE_ANIM_STATE = "Idle";
    Button _btnThis;
    bool _flag;

    void Start () {
        _animator = this.GetComponentInChildren<Animator>();
        _btnThis = this.GetComponent<Button>();

        _flag = checkConditions();
    }
	
	void Update () {
        _flag = checkConditions();

        if(_flag && app.model.IsTimeRewindRewardedActive)
        {
            // The check makes Idle play only on the switch into it, not again on every frame.
            if(_animationState != IDLE_ANIM_STATE)
            {
                _animator.Play(IDLE_ANIM_STATE);
                _animationState = IDLE_ANIM_STATE;
            }
            
        }
        else if(!_flag)
        {
            _animator.Play(INACTIVE_ANIMATION_STATE);
            _animationState = INACTIVE_ANIMATION_STATE;
        }
	}

    bool checkConditions(){
        // This is true only past tutorial step 16 and with no popup, shop, edit, reset slots,
        // short term bonus or gacha mode active.
        return (app.model.CurrentTutorialStep > 16 &&
                !app.model.IsPopupDisplayed &&
                !app.model.IsShopActive &&
                !app.model.IsEditModeActive &&
                !app.model.IsResetSlotsModeActive &&
                !app.model.IsShortTermBonusActive &&
                !app.model.IsGachaActive);
    }

    void OnMouseDown(){
        if (Input.GetMouseButtonDown(0) && _flag) {
            Messenger.Broadcast("show.free.time.skip.popup");
        }
    }
    
}
