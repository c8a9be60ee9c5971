using UnityEngine;

/// <summary>
/// The persistent holder of cars, chapters and achievements, spawned from its prefab on first use.
/// </summary>
public class DataManager : MonoBehaviour
{
    private const string prefabPath = "Prefabs/DataManager";
    private static DataManager instance;

    public CarDataManager carDataManager;
    public ChapterDataManager chapterDataManager;
    public AchievementManager achievementManager;

    public static DataManager Instance
    {
        get
        {
            if (!instance)
            {
                instance = CreationHelper.SpawnLocal<DataManager>(prefabPath, PersistentAnchor.Get());
                instance.carDataManager.Init();
                instance.chapterDataManager.Init();
                instance.achievementManager.Init();
            }
            return instance;
        }
    }
}
