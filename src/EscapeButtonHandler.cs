using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Passes the Back key to the most recently registered handler.
/// </summary>
public class EscapeButtonHandler : MonoBehaviour {

    private static EscapeButtonHandler instance;
    private static List<IEscapeBackable> handlers = new List<IEscapeBackable>();

    public static void Init() {
        if (!instance)
            instance = CreationHelper.SpawnScriptInstance<EscapeButtonHandler>(PersistentAnchor.Get());
    }

    /// <summary>
    /// A handler registered again moves to the top.
    /// </summary>
    public static void Register(IEscapeBackable handler) {
        Init();
        handlers.Remove(handler);
        handlers.Add(handler);
    }

    public static void Deregister(IEscapeBackable handler) {
        handlers.Remove(handler);
    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape) && handlers.Count > 0)
            handlers[handlers.Count - 1].EscapeButtonAction();
    }
}
