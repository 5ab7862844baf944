using thelab.mvc;

/// <summary>
/// The application: its model and view are found among its children. It starts the parts nothing
/// else starts: the store with the products of the hot offers.
/// </summary>
public class Game : BaseApplication<GameModel, GameView>
{
    void Start()
    {
        IAPController.Init(model.HotOffers);
    }
}
