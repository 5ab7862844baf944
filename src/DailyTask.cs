/*
 * Serializable daily task state: BigDouble target and progress, refresh time and completion flag.
 */
using UnityEngine;
using Big;

[System.Serializable]
public class DailyTask {
  public int TaskTypeId;
  public BigDouble ValueToComplete;
  public BigDouble ValueCurrent;
  public int AnimalId;
  public System.DateTime RefreshTime;
  public string LocalizationKey;
  public bool IsCompleted;
}
