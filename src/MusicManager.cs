/*
 * Plays menu or level music on one AudioSource and keeps its volume in PlayerPrefs under
 * musicVolume, restoring it in Start before the menu song plays. The volume slider is found by
 * name on first use, so it must be active the first time changeVolume or setVolumeSlider is
 * called.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {

	private AudioSource audioSource;
	private AudioListener audioListener;
	private UnityEngine.UI.Slider volumeSlider;
	public AudioClip menuSong;
	public AudioClip levelSong;
	private readonly string playerPrefsKey = "musicVolume";

	// Use this for initialization
	void Start () {
		audioSource = GetComponent<AudioSource> ();
		audioListener = GetComponent<AudioListener> ();
		loadVolume ();
		audioSource.clip = menuSong;
		audioSource.Play();	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void playLevelSong () {
		audioSource.clip = levelSong;
		audioSource.Play();	
	}

	public void playMenuSong() {
		audioSource.clip = menuSong;
		audioSource.Play();	
	}

	/// <summary>
	/// Applies the slider value to the AudioSource and saves it each time this is called.
	/// </summary>
	public void changeVolume() {
		if (volumeSlider == null) {
			volumeSlider = GameObject.Find ("volumeSlider").GetComponent<UnityEngine.UI.Slider> ();
		}
		audioSource.volume = volumeSlider.value;
		saveVolume (volumeSlider.value);
	}
		
	private void saveVolume(float volume) {
		PlayerPrefs.SetFloat (playerPrefsKey, volume);
	}

	/// <summary>
	/// Returns whether a saved value existed; without one the AudioSource keeps its own volume.
	/// </summary>
	private bool loadVolume() {
		if (PlayerPrefs.HasKey (playerPrefsKey)) {
			audioSource.volume = PlayerPrefs.GetFloat (playerPrefsKey);
			return true;
		}
		return false;
	}

	public void setVolumeSlider(){
		if (volumeSlider == null) {
			volumeSlider = GameObject.Find ("volumeSlider").GetComponent<UnityEngine.UI.Slider> ();
		}
		volumeSlider.value = audioSource.volume;
	}
}
