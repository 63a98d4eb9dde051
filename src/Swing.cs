/*
 * When the player enters, it snaps them to the swing's x position, shows the down sprite for 0.2
 * seconds, and calls the player's AddForce with whether this is a big swing.
 */
using UnityEngine;
using System.Collections;

public class Swing : MonoBehaviour {
	public Sprite downSprite;
	private Sprite upSprite;
    public bool isBigSwing = false;

	void Start () {
		// The starting sprite is stored so it can be restored after the press.
		upSprite = GetComponent<SpriteRenderer>().sprite;
	}
	
	public void OnTriggerEnter2D(Collider2D col){
		if (col.tag == TagAndLayer.PLAYER_TAG) {
			col.transform.position = new Vector3 (this.transform.position.x, col.transform.position.y, col.transform.position.z);
			StartCoroutine (SwitchFrame ());
			col.GetComponent<PlayerController> ().AddForce (isBigSwing);
		}
	}
	
	IEnumerator SwitchFrame() {
		this.GetComponent<SpriteRenderer> ().sprite = downSprite;
		yield return new WaitForSeconds (0.2f);
		this.GetComponent<SpriteRenderer> ().sprite = upSprite;
	}
}
