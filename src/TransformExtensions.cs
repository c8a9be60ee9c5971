/*
 * Writes a single axis of a Transform's local position or local Euler rotation by copying the
 * Vector3, changing one component and assigning the copy back, because assigning to a field of the
 * property's struct value directly is a compile error.
 */
using UnityEngine;

/// <summary>
/// Sets one axis of a transform's local position or rotation.
/// </summary>
public static class TransformExtensions {

    public static void SetLocalPositionX(this Transform transform, float x) {
        Vector3 position = transform.localPosition;
        position.x = x;
        transform.localPosition = position;
    }

    public static void SetLocalPositionY(this Transform transform, float y) {
        Vector3 position = transform.localPosition;
        position.y = y;
        transform.localPosition = position;
    }

    public static void SetLocalEulerZ(this Transform transform, float z) {
        Vector3 angles = transform.localEulerAngles;
        angles.z = z;
        transform.localEulerAngles = angles;
    }
}
