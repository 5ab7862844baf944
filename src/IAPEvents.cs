/// <summary>
/// Messenger names for purchase events: buy, proceed, success, initialization and subscription
/// status check.
/// </summary>
public class IAPEvents {
  public const string BUY_IAP = "buy.iap";
  public const string PROCEED_IAP = "proceed.iap";
  public const string IAP_SUCCESS = "iap.success";
  public const string IAP_INIT = "iap.initialized";
  public const string CHECK_SUBSCRIPTION_STATUS = "check.subscription.status";
}
