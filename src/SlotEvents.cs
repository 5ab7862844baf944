/// <summary>
/// Message names broadcast for slots; senders and listeners must use the same strings.
/// </summary>
public class SlotEvents {
  public const string ACTIVATE_SLOT = "activate.slot";
}
