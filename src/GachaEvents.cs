/// <summary>
/// Message names broadcast when a gacha card grants its currency; senders and listeners must use the
/// same strings.
/// </summary>
public class GachaEvents {
  public const string GACHA_GET_SOFT_CURRENCY = "gacha.get.soft.currency";
  public const string GACHA_GET_HARD_CURRENCY = "gacha.get.hard.currency";
  public const string GACHA_GET_RESET_CURRENCY = "gacha.get.reset.currency";
}
