/*
 * Holds the UI sound sources, spawned from a prefab under the persistent anchor and reached
 * through a lazily created Instance. Start records each source's authored volume and scales it by
 * Options.SoundVolume, applying it again on every volume change event.
 */
using UnityEngine;

public class SFXManager : MonoBehaviour {

    const string prefabPath = "Prefabs/SFXManager";

    static SFXManager instance;
    public static SFXManager Instance {
        get {
            if (instance == null) {
                Create();
            }

            return instance;
        }
    }

    public static void Create() {
        instance = CreationHelper.SpawnLocal<SFXManager>(prefabPath, PersistentAnchor.Get());
    }


    public AudioSource buttonSound;
    public float buttonVolume;

    public AudioSource bonusSound;
    public float bonusVolume;

    #region Unity Lifecycle


    void Start () {
        // Captures the prefab volumes as the base, so each refresh multiplies from the original
        // volume rather than compounding.
        buttonVolume = buttonSound.volume;
        bonusVolume = bonusSound.volume;

        RefreshVolumes();

        Options.SoundVolumeChangedEvent += RefreshVolumes;
    }

    /// <summary>
    /// Unsubscribing stops the static event from calling into a destroyed object.
    /// </summary>
    void OnDestroy() {
        Options.SoundVolumeChangedEvent -= RefreshVolumes;
    }
    #endregion

    public void PlayButtonSound() {
        buttonSound.Play();
    }

    public void PlayLevelSound() {
    }

    public void PlayBonusSound() {
        bonusSound.Play();
    }

    void RefreshVolumes() {
        buttonSound.volume = buttonVolume * Options.SoundVolume;
        bonusSound.volume = bonusVolume * Options.SoundVolume;
    }
}
