/*
 * Fills the level-end panel from LevelManager's static counters, shows restart on a loss or
 * continue on a win, slides the panel in, and formats the play time as mm:ss.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndGamePanel : GEAnim {
	public GameObject restartButton;
	public GameObject continueButton;

	public Text scoreText;
	public Text starText;
	public Text timeText;
	public Text clickText;

	public void Show(bool isWin, float countTime) {
		restartButton.SetActive(!isWin);
		continueButton.SetActive(isWin);

		clickText.text = string.Empty + LevelManager.TOTAL_CLICK;
		starText.text = string.Empty + LevelManager.TOTAL_STAR;
		scoreText.text = string.Empty + LevelManager.SCORE;
		timeText.text = Convert(countTime);

		MoveIn(eGUIMove.SelfAndChildren);
	}

	public static string Convert(float totalSeconds)
	{
		int minutes = Mathf.FloorToInt(totalSeconds / 60F);
		int seconds = Mathf.RoundToInt(totalSeconds % 60F);
		
 		// Rounding can give 60, as 119.6 s gives 1 minute and 60 seconds; this rolls it over to
 		// 02:00.
 		if(seconds == 60) {
			seconds = 0;
			minutes = minutes + 1;
		}
		
		return minutes.ToString("00") + ":" + seconds.ToString("00");
	}
}
