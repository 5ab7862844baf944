/// <summary>
/// How many units one edit step buys; the numbered modes hold their count as their value.
/// </summary>
public enum EditMultiplierMode {
  one = 1,
  ten = 10,
  max
}
