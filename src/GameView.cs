/*
 * Lets the game reach its child views by searching the hierarchy with inactive objects included,
 * so a hidden panel or pop-up is still found; each property searches again on every read.
 */
using thelab.mvc;
using UnityEngine;

/// <summary>
/// The game's root view; the views it leads are found among its children.
/// </summary>
public class GameView : View<Game>
{
    public LotteryPopupView GachaView { get { return GetComponentInChildren<LotteryPopupView>(true); } }
    public ShopView ShopView { get { return GetComponentInChildren<ShopView>(true); } }
    public PopUpContainerView PopUpContainerView { get { return GetComponentInChildren<PopUpContainerView>(true); } }
    public SlotHintContainerView SlotHintContainerView { get { return GetComponentInChildren<SlotHintContainerView>(true); } }
    public GameObject PopupTintImageGO { get { return PopUpContainerView.TintImageGO; } }

    public void ShowDashboard()
    {
        app.model.IsUIActive = true;
    }

    public void HideTint()
    {
        PopUpContainerView.HideTintImage();
    }

    public void HideGachaView()
    {
        HideTint();
        ShowDashboard();
    }

    /// <summary>
    /// The hint runs as a coroutine of this view, so it stops if this object is disabled; without
    /// the hint nothing happens.
    /// </summary>
    public void PlayAddPackageAnimation(bool withHint)
    {
        if (withHint)
            StartCoroutine(SlotHintContainerView.ShowPackageHint());
    }
}
