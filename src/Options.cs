/*
 * Keeps the player's audio, steering, camera and speed-unit settings in static fields backed by
 * PlayerPrefs. Load reads them with defaults and clamping, Reset restores the defaults, and Save
 * writes all five keys at once. Setters fire change events so listeners such as SFXManager can
 * react. Steering, camera and units save as soon as they change, while the volume setters only
 * raise events. Mute overrides both volume getters without touching the stored levels.
 */
using UnityEngine;
using System;
using EventExtensions;

public static class Options {
	
	#region PlayerPrefs keys
	private const string musicVolumePrefsKey = "OptionsMusicVol";
	private const string soundVolumePrefsKey = "OptionsSoundVol";
    private const string steeringMethodPrefsKey = "SteeringMethod";
    private const string cameraModePrefsKey = "CameraMode";
    private const string speedUnitsPrefsKey = "SpeedDisplayUnits";
	#endregion

	#region Default values

	private const float defaultMusicVolume = 0.75f;
	private const float defaultSoundVolume = 0.75f;
    private const SteeringMethod defaultSteeringMethod = SteeringMethod.Tilt;
    private const CameraFollowMode defaultCameraMode = CameraFollowMode.Normal;
    private const SpeedDisplayUnits defaultSpeedUnits = SpeedDisplayUnits.KPH;

	#endregion

	public static event EventExtensions.EventDelegate SteeringMethodChangedEvent;

	public static event EventExtensions.EventDelegate MusicVolumeChangedEvent;
	public static event EventExtensions.EventDelegate SoundVolumeChangedEvent;
	public static event EventExtensions.EventDelegate CameraModeChangedEvent;
	
	private static bool mute = false;
	private static float musicVolume = defaultMusicVolume;
	private static float soundVolume = defaultSoundVolume;
    private static SteeringMethod steeringMethod;
    private static CameraFollowMode cameraMode;
    private static SpeedDisplayUnits speedUnits;

	#region Properties

	/// <summary>
	/// Fires both volume events even when the value is unchanged, since the effective volumes
	/// switch between 0 and the stored levels.
	/// </summary>
	public static bool Mute {
		get {
			return mute;
		}
		set {
			mute = value;
            MusicVolumeChangedEvent.Fire();
            SoundVolumeChangedEvent.Fire();
		}
	}
	
	public static float MusicVolume {
		get {
			// Returns 0 while muted; the stored level is kept, so unmuting restores it.
			return mute ? 0 : musicVolume;
		} set {
			// Equal values raise no event. This setter does not save, so Save must be called to
			// keep the level.
			if (musicVolume != value) {
				musicVolume = value;
                MusicVolumeChangedEvent.Fire();
            }
		}
	}
	
	public static float SoundVolume {
		get {
			return mute ? 0 : soundVolume;
		} set {
			if (soundVolume != value) {
				soundVolume = value;
                SoundVolumeChangedEvent.Fire();
            }
		}
	}

    public static SteeringMethod SteeringMethod {
        get {
            return steeringMethod;
        }
        set {
            if (steeringMethod != value) {
                steeringMethod = value;
                SteeringMethodChangedEvent.Fire();
                Save();
            }
        }
    }

    public static bool SteeringWithTilt {
        get {
            return steeringMethod == SteeringMethod.Tilt;
        }
    }

    public static CameraFollowMode CameraMode {
        get {
            return cameraMode;
        } set {
            if (cameraMode != value) {
                cameraMode = value;
                CameraModeChangedEvent.Fire();
                Save();
            }
        }
    }

    /// <summary>
    /// There is no change event for units; SpeedDisplay reads them when it is given a target.
    /// </summary>
    public static SpeedDisplayUnits SpeedUnits {
        get {
            return speedUnits;
        }
        set {
            if (speedUnits != value) {
                speedUnits = value;
                Save();
            }
        }
    }

	#endregion

	#region Methods

    public static void Save() {
        PlayerPrefs.SetFloat(musicVolumePrefsKey, musicVolume);
        PlayerPrefs.SetFloat(soundVolumePrefsKey, soundVolume);
        PlayerPrefs.SetInt(steeringMethodPrefsKey, (int)steeringMethod);
        PlayerPrefs.SetInt(cameraModePrefsKey, (int)cameraMode);
        PlayerPrefs.SetInt(speedUnitsPrefsKey, (int)speedUnits);

        PlayerPrefs.Save();
    }

	public static void Reset () {
		musicVolume = defaultMusicVolume;
		soundVolume = defaultSoundVolume;

        steeringMethod = defaultSteeringMethod;
        // Devices without tilt support fall back to Buttons, the same as in Load.
        if (steeringMethod == SteeringMethod.Tilt && !Device.CanTilt())
            steeringMethod = SteeringMethod.Buttons;

        cameraMode = defaultCameraMode;
        // Reset neither saves nor fires events; Save must be called to keep the defaults.
        speedUnits = defaultSpeedUnits;

	}

	public static void Load () {
        try {
            // Clamped to the range 0 to 1, so a stored value can't go above full volume.
            musicVolume = Mathf.Clamp01(PlayerPrefs.GetFloat(musicVolumePrefsKey, defaultMusicVolume));
            soundVolume = Mathf.Clamp01(PlayerPrefs.GetFloat(soundVolumePrefsKey, defaultSoundVolume));
            // Stored integers are cast back without a range check, so a number outside the enum
            // stays as that raw value.
            steeringMethod = (SteeringMethod)PlayerPrefs.GetInt(steeringMethodPrefsKey, (int)defaultSteeringMethod);

            if (steeringMethod == SteeringMethod.Tilt && !Device.CanTilt())
                steeringMethod = SteeringMethod.Buttons;

            cameraMode = (CameraFollowMode)PlayerPrefs.GetInt(cameraModePrefsKey, (int)defaultCameraMode);
            speedUnits = (SpeedDisplayUnits)PlayerPrefs.GetInt(speedUnitsPrefsKey, (int)defaultSpeedUnits);
        } catch(Exception) {
            Reset();


        }

	}
	
	#endregion
}
