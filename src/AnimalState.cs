using UnityEngine;

/// <summary>
/// The animal working on a slot.
/// </summary>
[System.Serializable]
public class AnimalState {
}
