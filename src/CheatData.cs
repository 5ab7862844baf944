/*
 * Serializable cheat settings: an enable flag, three values and a package count.
 */
using UnityEngine;

[System.Serializable]
public class CheatData  {
    public bool UseCheat;
    public double SoftValue;
    public double HardValue;
    public double ResetValue;
    public uint Packages;
}
