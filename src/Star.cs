/*
 * On player contact, a star raises the level's star count, and its reward depends on how many
 * stars have been taken so far. The first three give 200, 400 and 800 points and the fourth gives
 * an extra life, each with its own floating text; the star's parent object is then destroyed.
 */
using UnityEngine;

public class Star : MonoBehaviour {
	public GameObject upTextPrebs;
	public GameObject upText200Preb;
	public GameObject upText400Preb;
	public GameObject upText800Preb;
	
	public void OnTriggerEnter2D(Collider2D col){
		if (col.tag == TagAndLayer.PLAYER_TAG) {
			LevelManager.TOTAL_STAR++;
			GameObject go = null;
            SoundUtils.Collect();

			if (LevelManager.TOTAL_STAR == 1) {
				go = Instantiate (upText200Preb);
				LevelManager.SCORE += 200;
			} else if (LevelManager.TOTAL_STAR == 2) {
				go = Instantiate (upText400Preb);
				LevelManager.SCORE += 400;
			} else if (LevelManager.TOTAL_STAR == 3) {
				go = Instantiate (upText800Preb);
				LevelManager.SCORE += 800;
			} else if (LevelManager.TOTAL_STAR == 4) {
				go = Instantiate (upTextPrebs);
				LevelManager.LIVE++;
			} else {
				Debug.LogError("Star " + LevelManager.TOTAL_STAR);
				go = Instantiate (upText200Preb);
			}

            go.transform.position = this.transform.position;

			Destroy (this.gameObject.transform.parent.gameObject);
		}
	}
}
