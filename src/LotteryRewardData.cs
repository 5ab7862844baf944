using UnityEngine;

/// <summary>
/// One kind of gacha currency card: RewardType is multiplyCoins, multiplyLove or addToGems, drawn in
/// proportion to Weight.
/// </summary>
[System.Serializable]
public class LotteryRewardData {
    public string RewardType;
    public float Amount;
    public float Weight;
}
