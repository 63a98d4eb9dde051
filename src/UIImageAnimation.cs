/*
 * Cycles a UI Image through its sprites forever, one every time seconds of real time, so it keeps
 * running while the game is paused.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIImageAnimation : MonoBehaviour {
	public Sprite[] sprites;
	public float time = 0.2f;
	
	private Image image;

	void Start () {
		image = GetComponent<Image>();
		StartCoroutine(anim());
	}

	IEnumerator anim()
	{
	    while (true)
	    {
			foreach (var sprite in sprites)
			{
	        	yield return new WaitForSecondsRealtime(time);
	        	image.sprite = sprite;
			}
	    }
	}
}
