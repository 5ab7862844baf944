using thelab.mvc;

/// <summary>
/// The shop's panel; the model's IsShopActive says whether the player is in the shop, this only
/// hides and shows the panel.
/// </summary>
public class ShopView : View<Game>
{
    public void HideShop()
    {
        gameObject.SetActive(false);
    }

    public void ShowShop()
    {
        gameObject.SetActive(true);
    }
}
