using UnityEngine;

/// <summary>
/// The one object that survives scene loads; services live under it.
/// </summary>
public static class PersistentAnchor {

    private static Transform anchor;

    public static Transform Get() {
        if (!anchor) {
            GameObject obj = new GameObject("PersistentAnchor");
            Object.DontDestroyOnLoad(obj);
            anchor = obj.transform;
        }
        return anchor;
    }
}
