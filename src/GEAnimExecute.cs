/*
 * Moves every GUIAnim under this object in or out as a group, then calls an optional callback.
 * Show waits showDelay before moving in, while Hide moves out first and waits hideDelay before the
 * callback.
 */
using UnityEngine;
using System.Collections;
using System;

public class GEAnimExecute : MonoBehaviour {
	public float showDelay = 1f;
	public float hideDelay = 1;

	private GUIAnim[] moveInObjects;

    public void Awake()
    {
		moveInObjects = this.GetComponentsInChildren<GUIAnim>();
	}

	public void Show(Action callback) {
		StartCoroutine(ExecuteIn(callback));
	}

	public void Hide(Action callback) {
		StartCoroutine(ExecuteOut(callback));
	}

	private IEnumerator ExecuteIn(Action callback)
	{
		// This is a real-time wait, so it still counts while Time.timeScale is zero.
		yield return new WaitForSecondsRealtime(showDelay);

		foreach (var anim in moveInObjects) {
			anim.MoveIn (eGUIMove.SelfAndChildren);
		}

		if (callback != null) {
			callback();
		}
	}

	private IEnumerator ExecuteOut(Action callback)
	{
		foreach (var anim in moveInObjects) {
			anim.MoveOut (eGUIMove.SelfAndChildren);
		}

		yield return new WaitForSecondsRealtime(hideDelay);

		if (callback != null) {
			callback();
		}
	}
}
