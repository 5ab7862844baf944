using thelab.mvc;

/// <summary>
/// One task of the daily tasks pop-up; SlotId is its place among the tasks.
/// </summary>
public class DailyTaskItemView : View<Game>
{
    public int SlotId;
}
