/*
 * Serializable per-slot state record holding a BigDouble soft value, a unit count, flags, an
 * animal reference and multipliers that start at 1, with AnimalId starting at -1.
 */
using System;
using Big;

[Serializable]
public class SlotState
{
    public BigDouble SoftValue;
    public int NumUnits;
    public bool IsActive;
    public bool Locked;
    public bool IsAutomated;
    public AnimalState Animal;
    
    public float UnitNumberTimeBonusMultiplier = 1f;
    public float UnitNumberProfitBonusMultiplier = 1f;
    public float UnitCostBonusMultiplier = 1f;
    public float TimeBonusMultiplier = 1f;
    public double ProfitShopBonusMultiplier = 1f;

    public int AnimalId = -1;
}
