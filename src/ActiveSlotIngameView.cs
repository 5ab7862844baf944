using thelab.mvc;
using TMPro;
using UnityEngine;

/// <summary>
/// The active slot in the game world, showing the animal that works it.
/// </summary>
public class ActiveSlotIngameView : View<Game>
{
    public uint Id;
    public GameObject AnimalNameGO;

    public void Init(int animalId)
    {
        AnimalNameGO.GetComponent<TextMeshProUGUI>().text = app.model.GetAnimal(animalId).Name;
    }
}
