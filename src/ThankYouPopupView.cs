/*
 * A thank-you popup that hides the shop when shown. On close or submit, it clears the model's
 * restore flag, plays the add-package animation, and reopens the shop if IsShopActive is set
 * before running the base handler.
 */
using thelab.mvc;

public class ThankYouPopupView : PopUpView {

    public ThankYouPopupView() {
    }

    public override void ShowMessage () {
        app.view.ShopView.HideShop();
        base.ShowMessage();
    }

    protected override void onClosePressed () {
        app.model.IsRestoreStarted = false;
        app.view.PlayAddPackageAnimation(true);

        // The shop reopens only if the model still marks it active.
        if(app.model.IsShopActive) {
            app.view.ShopView.ShowShop();
        }
        base.onClosePressed();
    }

    protected override void onSubmitPressed () {
        app.model.IsRestoreStarted = false;
        app.view.PlayAddPackageAnimation(true);

        if (app.model.IsShopActive) {
            app.view.ShopView.ShowShop();
        }
        base.onSubmitPressed();
    }
}
