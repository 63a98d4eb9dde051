/*
 * Moves its object up by movespeed each frame for timeStopUp seconds, then holds it still for
 * timeStopBeforeDestroy seconds and destroys it.
 */
using UnityEngine;
using System.Collections;

public class ItemUpFade : MonoBehaviour {
	public float movespeed = 0.2f;
	public float timeStopUp;
	public float timeStopBeforeDestroy;
	
	private bool move;
	
	void Start () {
		move = true;
		StartCoroutine(Destroy());
	}
	
	private IEnumerator Destroy()
	{
		yield return new WaitForSeconds(timeStopUp);
		move = false;
		yield return new WaitForSeconds(timeStopBeforeDestroy);
		Destroy(gameObject);
	}
	
	void Update () {
		if (move)	{
			transform.position = new Vector3(transform.position.x, transform.position.y + movespeed, transform.position.z);
		} 
	}
}
