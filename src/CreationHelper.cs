/*
 * Builds objects under a parent: SpawnLocal instantiates a Resources prefab at a local position
 * and returns its T component, while SpawnScriptInstance makes an empty object named after T and
 * adds T.
 */
using UnityEngine;

/// <summary>
/// Spawns prefabs and script objects under a parent.
/// </summary>
public static class CreationHelper {

    public static T SpawnLocal<T>(string prefabPath, Transform parent, Vector3 localPos = default(Vector3)) where T : Component {
        GameObject obj = Object.Instantiate(Resources.Load(prefabPath)) as GameObject;
        obj.transform.parent = parent;
        obj.transform.localPosition = localPos;
        return obj.GetComponent<T>();
    }

    public static T SpawnScriptInstance<T>(Transform parent) where T : Component {
        GameObject obj = new GameObject(typeof(T).Name);
        obj.transform.parent = parent;
        return obj.AddComponent<T>();
    }
}
