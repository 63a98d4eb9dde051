/*
 * Plays music and sound effects through one shared component. Each playback method checks the
 * "sound" preference in PlayerPrefs, loads a clip from Resources by path, and plays it on either
 * the music source or the effects source. Instance finds or spawns that component and caches it in
 * a static field.
 */
using UnityEngine;
public class SoundUtils : MonoBehaviour {

	static SoundUtils ins;
	public AudioSource audioSFXSource;
	public AudioSource audioMusicSource;


	/// <summary>
	/// With no stored key the default of 1 applies, so sound starts enabled; any stored value other
	/// than 1 counts as off.
	/// </summary>
	public static bool EnableSound(){
		return (PlayerPrefs.GetInt ("sound", 1)==1);
	}
	public static void EnableSound(bool enable){
		PlayerPrefs.SetInt ("sound", enable?1:0);
	}
	public static SoundUtils Instance {
		
		// A cached reference to a destroyed Unity object compares equal to null, so the scene is
		// searched again and, failing that, the SoundUtils prefab is instantiated.
		get {
			if (ins == null) {
				ins = FindObjectOfType<SoundUtils>();
				if (ins == null) {
					GameObject obj = Instantiate(Resources.Load<GameObject>("SoundUtils"));
					ins = obj.GetComponent<SoundUtils>();
				}
			}
			return ins;
		}
	}

	/// <summary>
	/// Pausing ignores the setting but unpausing honours it, so music paused and then muted stays
	/// paused.
	/// </summary>
	public static void PauseMusic(){
		Instance.audioMusicSource.Pause ();
	}
	public static void UnpauseMusic(){
		if (EnableSound ()) {
			Instance.audioMusicSource.UnPause ();
		}
	}

	/// <summary>
	/// Builds the path from the number, so category 2 loads Music/Level 2; Play replaces whatever
	/// clip was playing.
	/// </summary>
	public static void Music(int category){

		if (EnableSound ()) {
			Instance.audioMusicSource.clip = Resources.Load<AudioClip> ("Music/Level "+category);
			Instance.audioMusicSource.Play ();
		}
	}
	public static void Title(){
		if (EnableSound ()) {
			// PlayOneShot plays over the music source without replacing its assigned clip.
			AudioClip audioClip = Resources.Load<AudioClip> ("Music/Title");
			Instance.audioMusicSource.PlayOneShot (audioClip);
		}
	}
	public static void Select(){
		if (EnableSound ()) {
			AudioClip audioClip = Resources.Load<AudioClip> ("Music/Select");
			Instance.audioMusicSource.PlayOneShot (audioClip);
		}
	}

	public static void Jump(){

		if (EnableSound ()) {
			AudioClip audioClip = Resources.Load<AudioClip> ("Sfx/Jump");
			Instance.audioSFXSource.PlayOneShot(audioClip);
		}
	}
	public static void GotKey(){

		if (EnableSound ()) {
			AudioClip audioClip = Resources.Load<AudioClip> ("Sfx/GotKey");
			Instance.audioSFXSource.PlayOneShot(audioClip);
		}
	}
	public static void Click(){

		if (EnableSound ()) {
			AudioClip audioClip = Resources.Load<AudioClip> ("Sfx/Click");
			Instance.audioSFXSource.PlayOneShot(audioClip);
		}
	}
	public static void DestroyBrickBlock(){

		if (EnableSound ()) {
			AudioClip audioClip = Resources.Load<AudioClip> ("Sfx/DestroyBrickBlock");
			Instance.audioSFXSource.PlayOneShot(audioClip);
		}
	}

	public static void Collect(){

		if (EnableSound ()) {
			AudioClip audioClip = Resources.Load<AudioClip> ("Sfx/Collect");
			Instance.audioSFXSource.PlayOneShot(audioClip);
		}
	}

	public static void Fire(){

		if (EnableSound ()) {
			AudioClip audioClip = Resources.Load<AudioClip> ("Sfx/Fire");
			Instance.audioSFXSource.PlayOneShot(audioClip);
		}
	}
	public static void Over(){
		if (EnableSound ()) {
			AudioClip audioClip = Resources.Load<AudioClip> ("Sfx/Over");
			Instance.audioSFXSource.PlayOneShot (audioClip);
		}
	}
	public static void Win(){
		if (EnableSound ()) {
			AudioClip audioClip = Resources.Load<AudioClip> ("Sfx/Win");
			Instance.audioSFXSource.PlayOneShot (audioClip);
		}
	}
	public static void Appeal(){
		if (EnableSound ()) {
			AudioClip audioClip = Resources.Load<AudioClip> ("Sfx/appeal");
			Instance.audioSFXSource.PlayOneShot (audioClip);
		}
	}
}
