// Stand-in for GUI Animator (asset-store package): MoveIn shows the object and MoveOut hides it, with no animation.
using UnityEngine;

public enum eGUIMove {
	SelfAndChildren
}

public class GEAnim : MonoBehaviour {
	public void MoveIn(eGUIMove move) {
		gameObject.SetActive(true);
	}

	public void MoveOut(eGUIMove move) {
		gameObject.SetActive(false);
	}
}

// The same animator under its other name.
public class GUIAnim : GEAnim {
}
