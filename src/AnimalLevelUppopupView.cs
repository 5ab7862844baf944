/*
 * Shows the animal level-up popup: two LevelupAnimalCardView cards are set up from the model's
 * current level-up card id, the gacha view shifts up, and the submit button appears only after a
 * fixed delay. Pressing submit shifts the gacha view back down and returns to the dashboard before
 * the base popup handling runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AnimalLevelUppopupView : PopUpView
{
    public GameObject Card_0;
    public GameObject Card_1;
    public GameObject SubmitContainerGO;

    #region Private Variables

    private LevelupAnimalCardView _cardView_0;
    private LevelupAnimalCardView _cardView_1;
    /// <summary>
    /// Controller cached in Start so ShowMessage can detach and reattach it around the card setup.
    /// </summary>
    private RuntimeAnimatorController _anim;

    #endregion

    // Use this for initialization
    void Start()
    {
        _txtTitle = TitleGO.GetComponent<TMPro.TextMeshProUGUI>();
        _btnSubmit = SubmitGO.GetComponent<Button>();

        _cardView_0 = Card_0.GetComponent<LevelupAnimalCardView>();
        _cardView_1 = Card_1.GetComponent<LevelupAnimalCardView>();
        _anim = GetComponent<Animator>().runtimeAnimatorController;

        SubmitContainerGO.SetActive(false);

        addListeners();
    }

    #region POPUP OVERRIDES
    protected override void addListeners()
    {
        _btnSubmit.onClick.AddListener(onSubmitPressed);
    }


    protected override void removeListeners()
    {
        _btnSubmit.onClick.RemoveAllListeners();
    }

    public override void ShowMessage()
    {
        SubmitContainerGO.SetActive(false);
        // Detaching the controller while the cards are set up and reattaching it afterwards
        // restarts the animator, so the popup animation replays on each show.
        GetComponent<Animator>().runtimeAnimatorController = null;
        _cardView_0.Init(app.model.CurrentCardLevelUpId, false);
        _cardView_1.Init(app.model.CurrentCardLevelUpId, true);
        GetComponent<Animator>().runtimeAnimatorController = _anim;

        app.view.GachaView.ShiftUp();
        base.ShowMessage();
        AudioManager.Instance.PlaySoundEffect("8.0.1_Cards.PopUp.Animals.LevelUp", true, false, false);
        StartCoroutine(ShowSubmitButton());
    }

    IEnumerator ShowSubmitButton()
    {
        // Submit stays hidden for 2.2 seconds after each show, because ShowMessage hides it again
        // first.
        yield return new WaitForSeconds(2.2f);
        SubmitContainerGO.SetActive(true);
    }

    protected override void onSubmitPressed()
    {
        app.view.GachaView.ShiftDown();
        app.view.ShowDashboard();
        base.onSubmitPressed();
    }
    #endregion

    protected override void hide()
    {
        gameObject.SetActive(false);
    }
}
