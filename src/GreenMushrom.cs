/*
 * On contact with the player, plays a collect sound, adds one life, spawns a floating text at its
 * spot and destroys its parent object.
 */
using UnityEngine;

public class GreenMushrom : MonoBehaviour {
	public GameObject upTextPrebs;

	public void OnTriggerEnter2D(Collider2D col)	{
		if (col.tag == TagAndLayer.PLAYER_TAG)	{
			SoundUtils.Collect();
			
			var go = Instantiate (upTextPrebs);
			LevelManager.LIVE++;
            go.transform.position = this.transform.position;
			Destroy (this.gameObject.transform.parent.gameObject);
		}
	}
}
