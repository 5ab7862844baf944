/*
 * Messenger events subscribed in Start show the indicator when a task in any slot is generated or
 * completed. It is hidden when the daily tasks view opens.
 */
using UnityEngine;
using thelab.mvc;

public class DailyTasksIndicatorView : View<Game> {

    public GameObject IndicatorGO;

    void Start () {
      Messenger.AddListener<int>("generate.task", (slotId) => {
        IndicatorGO.SetActive(true);
      });

      Messenger.AddListener<int>("complete.task", (slotId) => {
        IndicatorGO.SetActive(true);
      });

      Messenger.AddListener("daily.tasks.opened", () => {
        IndicatorGO.SetActive(false);
      });
  }
}
