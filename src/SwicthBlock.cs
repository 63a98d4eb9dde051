/*
 * Switch boxes form two linked groups, red and not red, and clicking any box flips all of them:
 * the clicked box's group takes the opposite of its current state, and the other group takes that
 * state. Active boxes use the OnWayPlatform layer, inactive ones Trigger, and red boxes start
 * active.
 */
using UnityEngine;

public class SwicthBlock : MonoBehaviour {
	public Sprite boxDeactiveSprite;
	public Sprite boxActiveSprite;
	public bool isRed;

	bool IsActive()
	{
		return this.GetComponent<SpriteRenderer>().sprite == boxActiveSprite;
	}

	void Start () {
		SetActive(isRed);
	}
	
	void SetActive(bool isActive)
	{
		this.GetComponent<SpriteRenderer>().sprite = !isActive ? boxDeactiveSprite : boxActiveSprite;
		this.gameObject.layer =  LayerMask.NameToLayer(!isActive ? "Trigger" : "OnWayPlatform");
	}

	void OnMouseDown()
	{
		if (PlayerController.LOCK_GAME)	{
			return;
		}

		LevelManager.TOTAL_CLICK++;
		SoundUtils.Click();

		SwicthBlock[] boxes = FindObjectsOfType<SwicthBlock>();
		bool isActive = IsActive();

		foreach (SwicthBlock box in boxes)	{
			if (box.isRed == this.isRed) {
				box.SetActive(!isActive);
			} else {
				box.SetActive(isActive);
			}
		}
	}
}
