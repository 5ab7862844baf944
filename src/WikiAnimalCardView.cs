using thelab.mvc;
using TMPro;
using UnityEngine;

/// <summary>
/// Wiki entry of one animal: its name, level and cards, re-read from the model on UpdateCard.
/// </summary>
public class WikiAnimalCardView : View<Game>
{
    public GameObject NameGO;
    public GameObject LevelGO;
    public GameObject CardsGO;

    private int _animalId;

    public void Init(int animalId)
    {
        _animalId = animalId;
        UpdateCard();
    }

    public void UpdateCard()
    {
        NameGO.GetComponent<TextMeshProUGUI>().text = app.model.GetAnimal(_animalId).Name;
        LevelGO.GetComponent<TextMeshProUGUI>().text = app.model.GetAnimalLevel(_animalId).ToString();
        CardsGO.GetComponent<TextMeshProUGUI>().text = app.model.GetAnimal(_animalId).TotalCardsNumber.ToString();
    }
}
