/// <summary>
/// Sends the player's reset-notification choice, either a cancel or a register notification tagged
/// "Reset", before the base handling runs.
/// </summary>
public class ResetNotifyPopupView : PopUpView {
	protected override void onClosePressed() {
        Notify("register.for.notyfications.cancelled", "Reset");
        base.onClosePressed();
    }
	protected override void onSubmitPressed() {
        Notify("register.for.notyfications", "Reset");
        base.onSubmitPressed();
    }
}
