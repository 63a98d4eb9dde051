/*
 * On collision with the player, plays a collect sound, spawns a floating text, has LevelManager
 * refund play time, then destroys itself.
 */
using UnityEngine;

public class TimerKinoko : MonoBehaviour {
	public GameObject upTextPrebs;

	public void OnCollisionEnter2D(Collision2D col){
		if (col.gameObject.tag == TagAndLayer.PLAYER_TAG) {
			SoundUtils.Collect();
			
			var go = Instantiate (upTextPrebs);
            go.transform.position = this.transform.position;

            FindObjectOfType<LevelManager>().PlusTime(this.gameObject);
			Destroy (this.gameObject);
		}
	}
}
