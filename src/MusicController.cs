/*
 * Plays background music from a playlist of indices into musicClips, starting at a random entry
 * and moving to the next a second after each clip ends, wrapping to the first. Playback starts
 * when the loader hides, or at once if no loader is visible. Update runs only after FadeOut,
 * scaling the volume down to zero over fadeTime.
 */
using UnityEngine;

public class MusicController : MonoBehaviour
{
	public AudioClip[] musicClips;
	public AudioSource source;
	float baseVolume;

	public int[] playlist;
	int currentPlaylistTrack;

	public float fadeTime = 2;
	float currentFadeTime;

	void Start(){

		if(Loader.IsVisible){
			Loader.LoaderWillHide += new EventExtensions.EventDelegate(LoaderWillHide);
		}else{
			PlayRandom();
		}

		// Update stays off until FadeOut turns it on.
		enabled = false;

		baseVolume = source.volume;
		// Volume is always the inspector volume times the music option, here and in VolumeChanged.
		source.volume = baseVolume * Options.MusicVolume;
		Options.MusicVolumeChangedEvent += new EventExtensions.EventDelegate(VolumeChanged);
	}

	void OnDestroy(){
		Loader.LoaderWillHide -= new EventExtensions.EventDelegate(LoaderWillHide);
		Options.MusicVolumeChangedEvent -= new EventExtensions.EventDelegate(VolumeChanged);
	}

	void VolumeChanged(){
		source.volume = baseVolume * Options.MusicVolume;
	}

	void LoaderWillHide(){
		Loader.LoaderWillHide -= new EventExtensions.EventDelegate(LoaderWillHide);
		PlayRandom();
	}

	public void PlayRandom(){
		currentPlaylistTrack = Random.Range(0, playlist.Length);
		PlayCurrent();
	}

	void PlayCurrent(){
		source.clip = musicClips[playlist[currentPlaylistTrack]];
		source.Play();
		// The next track is scheduled one second after this clip's length.
		this.Reinvoke(PlayNext, source.clip.length + 1);
	}

	public void PlayNext(){
		currentPlaylistTrack ++;
		if(currentPlaylistTrack >= playlist.Length)
			currentPlaylistTrack = 0;
		PlayCurrent();
	}

	public void FadeOut(){
		enabled = true;
		currentFadeTime = fadeTime;
	}

	void Update(){
		if(currentFadeTime < 0){
			currentFadeTime = 0;
			enabled = false;
		}
		currentFadeTime -= Time.deltaTime;
		// Volume follows the share of fadeTime left; e.g. with fadeTime 2, one second in it is
		// half of the base volume times the option volume.
		source.volume = baseVolume * Options.MusicVolume * (currentFadeTime / fadeTime);
	}
}
