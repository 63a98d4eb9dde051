/*
 * Shows the level buttons of one category, giving each completed level the active sprite, and
 * slides in with a back button. Hide slides the panel out and brings the category list back. Play
 * resets score and lives and loads the chosen level of the stored category.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PanelLevel : GEAnim {
	public SelectLevel selectLevel;
	public Image coverButton;
	public Button[] levelButton;
	public Sprite activeSprite;
	public Sprite deactiveSprite;
	public GameObject backButton;
	
	private int category;
	public Sprite[] categorySprite;

	public void Show(int levelCategory)
	{
		this.category = levelCategory;

		// Categories are 1-based, so category 1 uses categorySprite[0].
		this.coverButton.sprite = this.categorySprite[this.category-1];

        for (var i = 0; i < this.levelButton.Length; i++)
        {
			if (CacheUtils.GetLevelCompleted (levelCategory, i + 1)) {
				this.levelButton [i].image.sprite = this.activeSprite;
			} else {
				this.levelButton [i].image.sprite = this.deactiveSprite;
			}
		}

        this.gameObject.SetActive (true);
		backButton.SetActive (true);
		this.MoveIn(eGUIMove.SelfAndChildren);
	}
	
	public void Hide()
	{
		backButton.SetActive (false);
		this.MoveOut(eGUIMove.SelfAndChildren);
		this.selectLevel.MoveIn(eGUIMove.SelfAndChildren);
	}
	
	public void Play(int level)
    {
        LevelManager.Reset();
        SceneManager.LoadScene("Level" + this.category + "-" + level);
	}
}
