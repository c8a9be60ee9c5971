/*
 * Spawns a lock overlay from a prefab under a parent, at the given local position or the zero
 * vector, and shows a level number on it.
 */
using UnityEngine;

public class LevelLockOverlay : LockOverlay
{
	private const string prefabPath = "prefabPath";
	public TextMesh levelDisplay;
	
	public static LevelLockOverlay Create(Transform parent, Vector3 position = default(Vector3))
	{
		return CreationHelper.SpawnLocal<LevelLockOverlay>(prefabPath, parent, position);
	}
	
	public static LevelLockOverlay Create(string specificPrefabPath, Transform parent, Vector3 position = default(Vector3))
	{
		return CreationHelper.SpawnLocal<LevelLockOverlay>(specificPrefabPath, parent, position);
	}
	
	public void SetLevel(int level)
	{
		// Shows the index plus one, so level 0 reads 1.
		levelDisplay.text = (level + 1).ToString();
	}
}
