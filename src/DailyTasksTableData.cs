/*
 * Serializable task type row: value range, item id, weight and localization key.
 */
using UnityEngine;

[System.Serializable]
public class DailyTasksTableData {
  public int TaskTypeId;
  public int MinValue;
  public int MaxValue;
  public int TaskItemId;
  public int Weight;
  public string LocalizationKey;
}
