/*
 * Builds the daily-tasks popup. On Start it hides itself, creates one item per configured task
 * slot inside the content grid, wires the close button, and moves the title up to the grandparent
 * so it can sit at the panel's top-left corner. The title is no longer under this object after
 * that move, so the enable and disable handlers show and hide it by hand. ShowMessage broadcasts
 * an opened event before showing the popup and the dashboard.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DailyTasksPopupView : PopUpView
{
    public GameObject ContentGridGO, DailyTaskItemPrefabGO;

    List<GameObject> _items;

    // Use this for initialization
    void Start()
    {
        gameObject.SetActive(false);
        _items = new List<GameObject>();
        for (int index = 0; index < DailyTasksConfig.TASKS_NUMBER; index++)
        {
            var dTask = UnityEngine.Object.Instantiate(DailyTaskItemPrefabGO);
            // Assigning parent keeps the world position, so z and scale are reset afterwards to
            // place the item flat at unit scale in the grid.
            dTask.transform.parent = ContentGridGO.transform;
            var temp = dTask.transform.localPosition;
            dTask.transform.localPosition = new Vector3(temp.x, temp.y, 0);
            dTask.transform.localScale = new Vector3(1, 1, 1);
            // Each item gets its loop index, from 0 to TASKS_NUMBER-1, as its slot.
            dTask.GetComponent<DailyTaskItemView>().SlotId = index;
            _items.Add(dTask);
        }

        _txtTitle = TitleGO.GetComponentInChildren<TextMeshProUGUI>();
        _btnClose = CloseGO.GetComponent<Button>();
        _btnClose.onClick.AddListener(onClosePressed);

        var title = TitleGO.transform;
        var rectT = (RectTransform)transform.parent;
        var rectTitle = (RectTransform)title;


        title.SetParent(transform.parent.parent);
        // With a parent 800 wide and a title 200 wide, x = -400 + 140 = -260; y is 45 below the
        // parent's top edge.
        title.localPosition = new Vector3(-rectT.rect.width / 2 + rectTitle.rect.width * 0.7f, (rectT.rect.height / 2 - 45), transform.parent.localPosition.z);
    }

    void OnEnable()
    {
        // Guards against TitleGO being unassigned.
        if (TitleGO != null)
        {
            TitleGO.SetActive(true);
        }
    }

    void OnDisable()
    {
        if (TitleGO != null)
        {
            TitleGO.SetActive(false);
        }
    }

    public override void ShowMessage()
    {
        Messenger.Broadcast("daily.tasks.opened");
        base.ShowMessage();
        app.view.ShowDashboard();
    }
}
