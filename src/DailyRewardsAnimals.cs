/*
 * Keeps one animal id for each of 24 daily rewards, with -1 meaning no animal. Reward ids outside
 * 0..23 are rejected.
 */
using UnityEngine;

[System.Serializable]
public class DailyRewardsAnimals {
  private int [] animals = new int[24];

  public DailyRewardsAnimals (){
    for(int i = 0; i < animals.Length; i++){
      animals[i] = -1;
    }
  }

  public int GetAnimalId (int rewardId){
    if(rewardId < 0 || rewardId >= animals.Length){
      return -1;
    }

    return animals[rewardId];
  }

  /// <summary>
  /// Returns 0 once stored and -1 for an out-of-range reward id. Passing -1 as animalId clears the
  /// slot.
  /// </summary>
  public int SetAnimalId (int animalId, int rewardId){
    if(rewardId < 0 || rewardId >= animals.Length){
      return -1;
    }

    animals[rewardId] = animalId;
    return 0;
  }

  public bool IsAnimalSet (int rewardId){
    if(rewardId < 0 || rewardId >= animals.Length){
      return false;
    }

    return animals[rewardId] > -1;
  }

  public void CleanAnimals (){
    for(int i = 0; i < animals.Length; i++){
      animals[i] = -1;
    }
  }
}
