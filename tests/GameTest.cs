using System.Collections.Generic;
using StandIn;
using thelab.mvc;
using UnityEngine;
using Xunit;

// The engine's world is one static scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh scene built as the start builds it, with its first frame run.
/// </summary>
public abstract class GameTest
{
    protected readonly Game Game;
    protected readonly List<string> Notified = new List<string>();

    protected GameTest()
    {
        Engine.Reset();
        Game = Scene.Build();
        Game.gameObject.AddComponent<Recorder>().Notified = Notified;
        Engine.Frame();
    }

    protected GameModel Model { get { return Game.model; } }

    protected static GameObject Find(string path) { return Engine.Find("Game/View/" + path); }

    protected static string Text(string path) { return Find(path).GetComponent<TMPro.TMP_Text>().text; }

    protected static void Press(string path) { Engine.Press(Find(path)); }

    /// <summary>The values each broadcast of the message carries, as the game's receivers would get them.</summary>
    protected static List<T> Listen<T>(string message)
    {
        var got = new List<T>();
        Messenger.AddListener<T>(message, got.Add);
        return got;
    }

    protected static List<string> Listen(string message)
    {
        var got = new List<string>();
        Messenger.AddListener(message, () => got.Add(message));
        return got;
    }

    /// <summary>Shows a pop-up as the game does, through the container, and lets it come up.</summary>
    protected T ShowPopup<T>(string prefab, string notification = "") where T : PopUpView
    {
        var container = Game.view.PopUpContainerView;
        container.StartCoroutine(container.ShowPopup(prefab, notification));
        Engine.Frame();
        return container.GetComponentInChildren<T>(true);
    }

    class Recorder : Controller<Game>
    {
        public List<string> Notified;

        public override void OnNotification(string eventName, Object target, params object[] data)
        {
            Notified.Add((eventName + " " + string.Join(" ", data)).Trim());
        }
    }
}
