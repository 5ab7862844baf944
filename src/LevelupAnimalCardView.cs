using thelab.mvc;
using TMPro;
using UnityEngine;

/// <summary>
/// Card of one animal with its name and level; an inactive card shows the level before the last
/// level-up.
/// </summary>
public class LevelupAnimalCardView : View<Game>
{
    public GameObject NameGO;
    public GameObject LevelGO;

    public bool isActive;

    public void Init(int animalId, bool isActive)
    {
        this.isActive = isActive;

        int level = app.model.GetAnimalLevel(animalId);
        NameGO.GetComponent<TextMeshProUGUI>().text = app.model.GetAnimal(animalId).Name;
        LevelGO.GetComponent<TextMeshProUGUI>().text = (isActive ? level : level - 1).ToString();
    }
}
