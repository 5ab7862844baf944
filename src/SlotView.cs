/*
 * Shows one numbered slot in two places, a UI panel and an in-game object, and on every frame
 * picks which of their active, locked, edit and unlocked children are visible from the shared
 * model's slot flags and global modes. Start caches the in-game children by name before the first
 * Update reads them. Init writes the slot's animal id into the model and passes it to the edit and
 * in-game views.
 */
using UnityEngine;
using thelab.mvc;

public class SlotView : View<Game>
{
    /// <summary>
    /// Index into app.model.Slots, cast to int on every access.
    /// </summary>
    public uint Id;
    public GameObject IngameGO;
    public GameObject ActiveStateGO;
    public GameObject LockedStateGO;
    public GameObject EditStateGO;
    public GameObject UnlockedStateGO;

    Transform _ingameActiveStateTr;
    Transform _ingameLockedStateTr;
    Transform _ingameUnlockedStateTr;
    Transform _ingameEditStateTr;

    ActiveSlotView _activeView;
    ActiveSlotIngameView _ingameActiveView;


    /// <summary>
    /// Lets other code swap the in-game view that the Init overloads initialize after Start.
    /// </summary>
    public ActiveSlotIngameView IngameActiveView
    {
        get { return _ingameActiveView; }
        set {
            _ingameActiveView = value;
        }
    }

    void Start()
    {
        _ingameActiveStateTr = IngameGO.transform.Find("Active");
            _ingameLockedStateTr= IngameGO.transform.Find("Locked");
            _ingameUnlockedStateTr = IngameGO.transform.Find("Unlocked");
        _ingameEditStateTr = IngameGO.transform.Find("Edit");

        // May find nothing; Id is copied only when a view exists, but both Init overloads call it
        // without a check.
        _ingameActiveView = IngameGO.GetComponentInChildren<ActiveSlotIngameView>();

        _activeView = ActiveStateGO.GetComponent<ActiveSlotView>();

        if(_ingameActiveView != null)
            _ingameActiveView.Id = Id;
    }

    /// <summary>
    /// The four updates write to separate objects, so their order does not change the result; they
    /// rerun every frame, so model changes show up without explicit calls.
    /// </summary>
    void Update()
    {
        updateActiveState();
        updateInactiveState();
        updateEditState();
        updateUnlockedState();
    }

    void OnEnabled()
    {

    }

    void OnDisable()
    {
        _activeView.StopPackageAnimation();
    }

    public void Init(int animalId)
    {
        Debug.Log("Init animal view id: " + animalId);

        app.model.Slots[(int)Id].AnimalId = animalId;

        EditSlotView editView = EditStateGO.GetComponent<EditSlotView>();
        editView.Init(app.model.Slots[(int)Id].AnimalId);


        _ingameActiveView.Init(app.model.Slots[(int)Id].AnimalId);
    }

    public void Init()
    {
        // A stored -1 becomes the slot's own Id: slot 3 with AnimalId -1 is given animal 3, while
        // any other stored id is kept.
        app.model.Slots[(int)Id].AnimalId = app.model.Slots[(int)Id].AnimalId == -1 ? (int)Id : app.model.Slots[(int)Id].AnimalId;


        EditSlotView editView = EditStateGO.GetComponent<EditSlotView>();
        editView.Init(app.model.Slots[(int)Id].AnimalId);


        _ingameActiveView.Init(app.model.Slots[(int)Id].AnimalId);
    }

    public void Show()
    {
        IngameGO.SetActive(true);
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        // Looks the children up by name again instead of using the fields cached in Start.
        Transform ingameLockedTr = IngameGO.transform.Find("Locked");
        Transform ingameActiveTr = IngameGO.transform.Find("Active");
           
        ingameActiveTr.gameObject.SetActive(false);
        ingameLockedTr.gameObject.SetActive(true);

        gameObject.SetActive(false);
    }

    void updateActiveState()
    {
        // Active visuals appear only for an active slot outside edit mode.
        _ingameActiveStateTr.gameObject.SetActive(app.model.Slots[((int)Id)].IsActive && !app.model.IsEditModeActive);
        ActiveStateGO.SetActive(app.model.Slots[((int)Id)].IsActive && !app.model.IsEditModeActive);

    }

    void updateInactiveState()
    {
        // In reset mode the in-game lock marks every inactive slot, and the UI lock panel is
        // always hidden.
        if(app.model.IsResetSlotsModeActive)
        {
            _ingameLockedStateTr.gameObject.SetActive(!app.model.Slots[((int)Id)].IsActive);
            LockedStateGO.SetActive(false);
        }
        else
        {
            LockedStateGO.SetActive((app.model.Slots[((int)Id)].Locked || app.model.IsEditModeActive || app.model.IsResetSlotsModeActive) && !app.model.Slots[((int)Id)].IsActive);
            // The in-game lock shows for a locked inactive slot, for every slot in edit mode, and
            // for inactive slots while the short-term bonus runs; for example an unlocked,
            // inactive slot during the bonus shows it.
            _ingameLockedStateTr.gameObject.SetActive((app.model.Slots[((int)Id)].Locked && !app.model.Slots[(int)Id].IsActive) || app.model.IsEditModeActive || (!app.model.Slots[((int)Id)].IsActive && app.model.IsShortTermBonusActive));
        }

    }

    void updateEditState()
    {
        // Edit visuals apply only to active slots while edit mode is on.
        bool value = app.model.IsEditModeActive && app.model.Slots[((int)Id)].IsActive;

        EditStateGO.SetActive(value);
        _ingameEditStateTr.gameObject.SetActive(value);
            
    }

    void updateUnlockedState()
    {

        // Any of the three modes hides both unlocked views, whatever the slot's own flags.
        if(app.model.IsEditModeActive || app.model.IsResetSlotsModeActive || app.model.IsShortTermBonusActive)
        {
            UnlockedStateGO.SetActive(false);

            Transform ingameUnlockedTr = IngameGO.transform.Find("Unlocked");
            ingameUnlockedTr.gameObject.SetActive(false);
        }
        else
        {
            // Otherwise the slot reads as unlocked when it is neither locked nor active.
            UnlockedStateGO.SetActive(!app.model.Slots[((int)Id)].Locked && !app.model.Slots[((int)Id)].IsActive && !app.model.IsResetSlotsModeActive);
            _ingameUnlockedStateTr.gameObject.SetActive(!app.model.Slots[((int)Id)].Locked && !app.model.Slots[((int)Id)].IsActive && !app.model.IsResetSlotsModeActive);

        }
    }
}
