/*
 * Builds a horizontally scrolling list of animal cards, one for each entry in the model's
 * AnimalsSettings, loading each from a Resources prefab under ContentGO. UpdateCards scrolls back
 * to the left edge, then builds the cards on first use or refreshes them.
 */
using System.Collections.Generic;
using thelab.mvc;
using UnityEngine;
using UnityEngine.UI;

public class WikiView : View<Game>
{
    public GameObject ContentGO;

    private ScrollRect _scrollRect;

    /// <summary>
    /// Stays null until Init runs; UpdateCards treats null as "cards not built yet".
    /// </summary>
    private List<WikiAnimalCardView> _wikiCardsList;

    private readonly string WIKI_CARD_PREFAB_NAME = "WikiAnimalCard";

    // Use this for initialization
    void Start ()
    {
        _scrollRect = gameObject.GetComponent<ScrollRect>();
    }

    public void Init()
    {   
        _wikiCardsList = new List<WikiAnimalCardView>();

        for (int i = 0; i < app.model.AnimalsSettings.Count; i++)
        {
            var go = Instantiate(Resources.Load(WIKI_CARD_PREFAB_NAME)) as GameObject;
            var wikiAnimalCardView = go.GetComponent<WikiAnimalCardView>();
            wikiAnimalCardView.Init(app.model.AnimalsSettings[i].Id);

            _wikiCardsList.Add(wikiAnimalCardView);

            // Passing false keeps the prefab's local layout instead of its world position.
            go.transform.SetParent(ContentGO.transform, false);
        }
    }

    public void UpdateCards()
    {
        // UpdateCards may run before Start, so the ScrollRect is fetched here too.
        if(_scrollRect == null)
        {
            _scrollRect = gameObject.GetComponent<ScrollRect>();
        }

        _scrollRect.horizontalNormalizedPosition = 0;

        if (_wikiCardsList == null)
        {
            Init();
        }
        else
        {
            foreach (WikiAnimalCardView view in _wikiCardsList)
            {
                view.UpdateCard();
            }
        }
    }
}
