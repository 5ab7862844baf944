using UnityEngine;
using UnityEngine.Events;


/// <summary>
/// Raises OnSlotBaseClicked when the left mouse button is pressed over this object's collider.
/// </summary>
public class UnlockedSlotBaseView : MonoBehaviour
{
    public UnityEvent OnSlotBaseClicked;

    void OnMouseEnter()
    {
    }
    void OnMouseOver()
    {
        // OnMouseOver runs each frame the cursor is over, so only the press frame fires the event.
        if (Input.GetMouseButtonDown(0))
        {
            if(OnSlotBaseClicked!=null)
                OnSlotBaseClicked.Invoke();
        }


    }
    void OnMouseExit()
    {
    }
}
