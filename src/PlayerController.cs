/*
 * Death plays the over sound, waits deathDelay scaled seconds and has the LevelManager lose.
 * AddForce plays the jump sound and pushes the body up by one of two forces.
 */
using UnityEngine;
using System.Collections;

public class PlayerController : MonoBehaviour {
	/// <summary>
	/// While set, clicks on blocks are ignored.
	/// </summary>
	public static bool LOCK_GAME;

	public float swingForce = 10f;
	public float bigSwingForce = 15f;
	public float deathDelay = 1f;

	public IEnumerator Death() {
		SoundUtils.Over();
		yield return new WaitForSeconds(deathDelay);
		FindObjectOfType<LevelManager>().Lose();
	}

	public void AddForce(bool isBigSwing) {
		SoundUtils.Jump();
		GetComponent<Rigidbody2D>().AddForce(new Vector2(0, isBigSwing ? bigSwingForce : swingForce));
	}
}
