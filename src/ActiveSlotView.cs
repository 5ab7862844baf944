using thelab.mvc;
using UnityEngine;

/// <summary>
/// Menu panel of an active slot.
/// </summary>
public class ActiveSlotView : View<Game>
{
    private readonly string IDLE_ANIMATION = "Idle";

    public void StopPackageAnimation()
    {
        GetComponent<Animator>().Play(IDLE_ANIMATION);
    }
}
