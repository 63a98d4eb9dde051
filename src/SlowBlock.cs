/*
 * A clickable block whose active state is its tag. Each click outside a locked game counts a click
 * and toggles the block between the slow-block tag, drawn upright, and Untagged, drawn flipped.
 */
using UnityEngine;

public class SlowBlock : MonoBehaviour {

    bool IsActive()
    {
		return this.tag == TagAndLayer.SLOW_BLOCK_TAG;
    }

    void SetActive(bool isActive)
	{
		this.GetComponent<SpriteRenderer>().flipY = !isActive;
		this.tag = isActive ? TagAndLayer.SLOW_BLOCK_TAG : "Untagged";
	}

	void OnMouseDown()
	{
		if (PlayerController.LOCK_GAME)	{
			return;
		}

		LevelManager.TOTAL_CLICK++;
		SoundUtils.Click();

		SetActive(!IsActive());
	}
}
