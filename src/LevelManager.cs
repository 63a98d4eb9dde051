/*
 * Runs one level scene. It reads category and level from the scene name, refreshes the HUD each
 * frame from static counters that other objects write, and counts play time until
 * CacheUtils.TIME_SECOND, when it starts the player's death. Win, Lose, Pause and the navigation
 * methods show panels, record progress, report an ad action and load scenes. The statics outlive
 * scene loads, so Start clears stars and clicks for each level, while Reset also clears the score
 * and restores lives.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour {
	public Text levelNameText;
	public Text scoreText;
	public Text coinText;

	public Image[] stars;
	public Sprite activeStar;
    public Sprite deactiveStar;

    public EndGamePanel endGamePanel;
    public GEAnim pausePanel;
    public GEAnim overPanel;

	public GameObject timerBar;
	public GameObject particleTime;
	
	private int category;
	private int level;
	private float countTime;
    
    private bool timeOut = false;

    public static int TOTAL_STAR;
	public static int TOTAL_CLICK;
	public static int SCORE;
    /// <summary>
    /// This is set once from CacheUtils.TOTAL_LIVE, and only Reset restores it, so lives carry
    /// across level reloads.
    /// </summary>
    public static int LIVE = CacheUtils.TOTAL_LIVE;

    public static void Reset()
    {
        SCORE = 0;
        TOTAL_STAR = 0;
        LIVE = CacheUtils.TOTAL_LIVE;
    }

    void Start () {
        TOTAL_STAR = 0;
		TOTAL_CLICK = 0;
		countTime = 0;
        timeOut = false;
        string levelName = SceneManager.GetActiveScene().name;

		// A scene named Level2-5 yields category 2 and level 5; a name without a dash or a number
		// makes the index or int.Parse throw.
		string[] words = levelName.Replace("Level" , string.Empty).Split('-');
		category = int.Parse(words[0]);
		level = int.Parse(words[1]);

        levelNameText.text = category + " - " + level;
		SoundUtils.Music(category);
		
		Velveria.GDAdsManager.Instance.HideBanner();
	}

	void Update () {
        this.scoreText.text = SCORE + string.Empty;
		this.coinText.text = CacheUtils.GetCoin() + string.Empty;
		
        for (int i = 0; i < this.stars.Length; i++)
        {
			var star = this.stars [i];
			// Star i lights when i+1 is at most TOTAL_STAR, so with two stars collected the first
			// two images are active.
			star.sprite = (i + 1) > TOTAL_STAR ? deactiveStar : activeStar;
		}
	}
	
	void FixedUpdate () {

        // Counting stops once an end panel is shown or time has run out, so Death is started only
        // once.
        if (this.overPanel.gameObject.activeSelf || this.endGamePanel.gameObject.activeSelf || timeOut)
        {
            return;
        }

		countTime += Time.deltaTime;

		if (countTime >= CacheUtils.TIME_SECOND)
        {
			timeOut = true;
            StartCoroutine(FindObjectOfType<PlayerController>().Death ());
            return;
		} 
		
		// The bar width is the remaining fraction: with TIME_SECOND at 60 and 15 s elapsed, scale
		// x is 0.75.
		this.timerBar.transform.localScale = new Vector3((CacheUtils.TIME_SECOND - countTime) / CacheUtils.TIME_SECOND, 1, 1);
	}

	public void Next()
	{
		Velveria.GDAdsManager.Instance.Action("next");

        // After the last level of a category, play moves to level 1 of the next category; past the
        // last category it returns to the level list instead.
        if (level >= CacheUtils.TOTAL_LEVEL) {
			level = 1;
			category ++;
		} else {
			level ++;
		}

		if (category > CacheUtils.TOTAL_CATEGORY_LEVEL)	{
			BackLevel();
		} else {
            SceneManager.LoadScene("Level" + category + "-" + level);
		}
	}

	public void BackLevel()
    {
        this.Unpause();
        Velveria.GDAdsManager.Instance.Action("back");

        SceneManager.LoadScene("Levels");
    }

	public void Reload()
	{
		this.Unpause();
		
		this.CloseEndGamePanel();

        Velveria.GDAdsManager.Instance.Action("reset");
		
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}


	public void Win()
	{
		CacheUtils.SetLevelCompleted (category, level);

		this.endGamePanel.gameObject.SetActive(true);
		this.endGamePanel.Show(true, countTime);

        Velveria.GDAdsManager.Instance.Action("win");
	}

    public void Lose()
    {
        // Each loss spends a life. The restart panel appears while lives remain, and the game-over
        // panel appears once they reach zero.
        LIVE--;

        if (LIVE > 0)
        {
            this.endGamePanel.gameObject.SetActive(true);
            this.endGamePanel.Show(false, countTime);
        }
        else
        {
            this.overPanel.gameObject.SetActive(true);
            this.overPanel.MoveIn(eGUIMove.SelfAndChildren);
        }

        Velveria.GDAdsManager.Instance.Action("over");
    }
    
	public void Pause() {
		Time.timeScale = 0f;
        SoundUtils.PauseMusic();

		this.pausePanel.gameObject.SetActive(true);
		this.pausePanel.MoveIn(eGUIMove.SelfAndChildren);

        Velveria.GDAdsManager.Instance.Action("pause");
    }

	public void Unpause() {
		Time.timeScale = 1f;
        SoundUtils.UnpauseMusic();

        this.pausePanel.gameObject.SetActive(false);
	}

	public void CloseEndGamePanel() {
		this.endGamePanel.MoveOut(eGUIMove.SelfAndChildren);
	}

	public void PlusTime(GameObject timerKinoko)
	{
		// Refunds TIME_PLUS_SECOND of elapsed time without going below zero, so 3 s elapsed with a
		// 5 s bonus becomes 0.
		countTime = countTime < CacheUtils.TIME_PLUS_SECOND ? 0 : countTime - CacheUtils.TIME_PLUS_SECOND;
		StartCoroutine (ShowParticleTime (timerKinoko));
	}
	
	private IEnumerator ShowParticleTime(GameObject timerKinoko)
	{
        yield return new WaitForSeconds(1f);
	    Destroy(timerKinoko);
	}
}
