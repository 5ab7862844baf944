// Stand-in for Messenger, the global event hub of the Unity community scripts, which no registry
// serves: listeners by message name, and broadcasts with none, one or two arguments to those whose
// arguments match. Every broadcast is written to the log.
using System;
using System.Collections.Generic;

public static class Messenger
{
    static readonly Dictionary<string, List<Delegate>> _listeners = new Dictionary<string, List<Delegate>>();

    static void Add(string eventType, Delegate handler)
    {
        List<Delegate> list;
        if (!_listeners.TryGetValue(eventType, out list)) _listeners[eventType] = list = new List<Delegate>();
        list.Add(handler);
    }

    static IEnumerable<T> Handlers<T>(string eventType) where T : Delegate
    {
        List<Delegate> list;
        if (!_listeners.TryGetValue(eventType, out list)) yield break;
        foreach (var d in list.ToArray()) if (d is T t) yield return t;
    }

    public static void AddListener(string eventType, Action handler) { Add(eventType, handler); }
    public static void AddListener<T>(string eventType, Action<T> handler) { Add(eventType, handler); }
    public static void AddListener<T, U>(string eventType, Action<T, U> handler) { Add(eventType, handler); }

    public static void Broadcast(string eventType)
    {
        UnityEngine.Debug.Log("Messenger: " + eventType);
        foreach (var h in Handlers<Action>(eventType)) h();
    }

    public static void Broadcast<T>(string eventType, T arg1)
    {
        UnityEngine.Debug.Log("Messenger: " + eventType + " " + arg1);
        foreach (var h in Handlers<Action<T>>(eventType)) h(arg1);
    }

    public static void Broadcast<T, U>(string eventType, T arg1, U arg2)
    {
        UnityEngine.Debug.Log("Messenger: " + eventType + " " + arg1 + " " + arg2);
        foreach (var h in Handlers<Action<T, U>>(eventType)) h(arg1, arg2);
    }

    /// <summary>Drops every listener, as a new scene does.</summary>
    public static void Cleanup() { _listeners.Clear(); }
}
