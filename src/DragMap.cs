/*
 * Shows a map preview before play: with a SmoothCenteringZoneCamera on the main camera, the game
 * is locked and time frozen while left-button drags pan that camera, and StartGame undoes both and
 * removes this object; without that camera the object removes itself at once.
 */
using UnityEngine;
using PlatformerPro;
using UnityEngine.UI;

public class DragMap : MonoBehaviour {
    public Text infoText;
    public Text startText;
    
    public float dragSpeed = 2;
	private Vector3 dragOrigin;

    SmoothCenteringZoneCamera cam;

    public void Start()
    {
        cam = Camera.main.GetComponent<SmoothCenteringZoneCamera>();

		if (cam != null) {
			startText.enabled = false;
			infoText.enabled = true;
			PlayerController.LOCK_GAME = true;
			Time.timeScale = 0f;
		} else {
			Destroy(gameObject);
		}
    }

	void Update ()
	{
		if (Input.GetMouseButtonDown (0)) {
			infoText.enabled = false;
			startText.enabled = true;
			dragOrigin = Input.mousePosition;
			return;
		}
		
		if (!Input.GetMouseButton (0))	{
			return;
		}

		// The offset is taken from the press point, not from the last frame, so holding the button
		// still keeps moving the camera.
		Vector3 pos = Camera.main.ScreenToViewportPoint (Input.mousePosition - dragOrigin);

		
        cam.DoMove(new Vector2 (pos.x * dragSpeed, pos.y * dragSpeed));
	}

    public void StartGame()
    {
        SoundUtils.Appeal();
        PlayerController.LOCK_GAME = false;
		Time.timeScale = 1f;
		Destroy(this.gameObject);
	}
}
