/*
 * Drives the main menu: it shows the ad banner, plays title music when sound is enabled, keeps the
 * sound button's sprite in step with that setting, and loads the Levels or Help scene, reporting
 * each choice as an ad action.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Menu : MonoBehaviour {
    public Sprite soundOn;
    public Sprite soundOff;
    public Button sound;

	void Start () {
		Velveria.GDAdsManager.Instance.ShowBanner();
        if (SoundUtils.EnableSound())
        {
            SoundUtils.Title();
        }
        sound.image.sprite = SoundUtils.EnableSound() ? soundOn : soundOff;
	}
	
    public void TriggerSound()
    {
        // The stored setting is flipped first, so the sprite and music below read the new value.
        SoundUtils.EnableSound(!SoundUtils.EnableSound());

        sound.image.sprite = SoundUtils.EnableSound() ? soundOn : soundOff;

        if (SoundUtils.EnableSound())
        {
            SoundUtils.Title();
        } else {
            SoundUtils.PauseMusic();
        }
    }

	public void Play()
	{
		Velveria.GDAdsManager.Instance.Action("play");
		SceneManager.LoadScene ("Levels");
	}
		
	public void Help()
	{
		Velveria.GDAdsManager.Instance.Action("help");
		SceneManager.LoadScene ("Help");
	}
}
