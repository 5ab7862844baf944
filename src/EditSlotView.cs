using thelab.mvc;
using TMPro;
using UnityEngine;

/// <summary>
/// Edit panel of a slot, showing its animal's name and level.
/// </summary>
public class EditSlotView : View<Game>
{
    public GameObject AnimalNameGO;
    public GameObject LevelGO;

    public void Init(int animalId)
    {
        AnimalNameGO.GetComponent<TextMeshProUGUI>().text = app.model.GetAnimal(animalId).Name;
        LevelGO.GetComponent<TextMeshProUGUI>().text = app.model.GetAnimalLevel(animalId).ToString();
    }
}
