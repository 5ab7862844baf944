using TMPro;
using UnityEngine;

/// <summary>
/// Gacha card of an animal, showing its name and level once turned.
/// </summary>
public class AnimalCardView : CardView
{
    public GameObject NameGO;
    public GameObject LevelGO;

    public void Init(int animalId)
    {
        NameGO.GetComponent<TextMeshProUGUI>().text = app.model.GetAnimal(animalId).Name;
        LevelGO.GetComponent<TextMeshProUGUI>().text = app.model.GetAnimalLevel(animalId).ToString();
    }

    public override void GetReward()
    {
        // Like a currency card, the card is turned once; later taps do nothing.
        removeListeners();
        base.GetReward();
    }
}
