using UnityEngine;

/// <summary>
/// The host's part of the game's scene, which is not in the project: the Game object with its model
/// and view, and under the view the prefabs of the scene's views. The tests build their scene here too.
/// </summary>
public static class Scene
{
    public static readonly string[] Views = { "PopUpContainer", "Gacha", "Shop", "Slots", "SlotHints", "HUD", "Wiki", "Effects" };

    public static Game Build()
    {
        var game = ((GameObject)Object.Instantiate(Resources.Load("Game"))).GetComponent<Game>();
        foreach (var name in Views)
            Add(name, game.view.transform);
        for (int i = 0; i < game.model.Slots.Count; i++)
        {
            var slot = Add("Slot", game.view.transform.Find("Slots"));
            slot.name = "Slot" + i;
            var view = slot.GetComponent<SlotView>();
            view.Id = (uint)i;
            // The in-game object is a world object beside the slot's menu panel.
            var ingame = view.IngameGO.transform;
            ingame.SetParent(slot.transform.parent, false);
            ingame.name = "Ingame" + i;
        }
        return game;
    }

    /// <summary>A prefab's instance under the parent.</summary>
    public static GameObject Add(string prefab, Transform parent)
    {
        var go = (GameObject)Object.Instantiate(Resources.Load(prefab));
        go.transform.SetParent(parent, false);
        return go;
    }
}
