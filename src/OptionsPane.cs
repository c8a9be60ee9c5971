using UnityEngine;

/// <summary>
/// Steps the volumes by a quarter (wrapping from full to 0) and cycles mute, steering, camera and
/// units; saves the options when it hides.
/// </summary>
public class OptionsPane : Pane
{
	public TextMesh musicDisplay;
	public TextMesh soundDisplay;
	public TextMesh muteDisplay;
	public TextMesh steeringDisplay;
	public TextMesh cameraDisplay;
	public TextMesh unitsDisplay;

	protected override void WillShow(){
		base.WillShow();
		Refresh();
	}

	protected override void WillHide(){
		base.WillHide();
		Options.Save();
	}

	public override void Refresh(){
		musicDisplay.text = "Music: " + Mathf.RoundToInt(Options.MusicVolume * 100) + "%";
		soundDisplay.text = "Sound: " + Mathf.RoundToInt(Options.SoundVolume * 100) + "%";
		muteDisplay.text = "Mute: " + (Options.Mute ? "On" : "Off");
		steeringDisplay.text = "Steering: " + Options.SteeringMethod;
		cameraDisplay.text = "Camera: " + Options.CameraMode;
		unitsDisplay.text = "Units: " + Options.SpeedUnits;
	}

	static float NextVolume(float volume){
		int quarters = Mathf.RoundToInt(volume * 4) + 1;
		if(quarters > 4)
			quarters = 0;
		return quarters / 4F;
	}

	// A volume step unmutes first, so it steps from the stored level rather than from 0.
	void MusicAction(){
		if(Options.Mute)
			Options.Mute = false;
		Options.MusicVolume = NextVolume(Options.MusicVolume);
		Refresh();
	}

	void SoundAction(){
		if(Options.Mute)
			Options.Mute = false;
		Options.SoundVolume = NextVolume(Options.SoundVolume);
		Refresh();
	}

	void MuteAction(){
		Options.Mute = !Options.Mute;
		Refresh();
	}

	void SteeringAction(){
		if(Options.SteeringMethod == SteeringMethod.Buttons && Device.CanTilt())
			Options.SteeringMethod = SteeringMethod.Tilt;
		else
			Options.SteeringMethod = SteeringMethod.Buttons;
		Refresh();
	}

	void CameraAction(){
		if(Options.CameraMode == CameraFollowMode.Normal)
			Options.CameraMode = CameraFollowMode.Far;
		else
			Options.CameraMode = CameraFollowMode.Normal;
		Refresh();
	}

	void UnitsAction(){
		if(Options.SpeedUnits == SpeedDisplayUnits.KPH)
			Options.SpeedUnits = SpeedDisplayUnits.MPH;
		else
			Options.SpeedUnits = SpeedDisplayUnits.KPH;
		Refresh();
	}
}
