/*
 * Holds game-wide constants and saves the coin balance and each level's completed flag in
 * PlayerPrefs.
 */
using UnityEngine;

public class CacheUtils
{
    public static int TOTAL_LIVE = 3;

    public static int TOTAL_LEVEL = 10;

    public static int TOTAL_CATEGORY_LEVEL = 11;

    public static float TIME_SECOND = 180f;

    public static float TIME_PLUS_SECOND = 3f;
    public static void PlusCoin(int coin)
    {
        // Adds to the stored balance, so a negative argument lowers it.
        PlayerPrefs.SetInt("coin", GetCoin() + coin);
    }


    public static int GetCoin()
    {
        return PlayerPrefs.GetInt("coin", 0);
    }

    public static bool GetLevelCompleted(int category, int level)
    {
        // Category 2, level 5 reads key "Level-2-5"; a level never marked reads as 0, so not
        // completed.
        return PlayerPrefs.GetInt("Level-" + category +"-"+ level, 0) == 1;
    }

    public static void SetLevelCompleted(int category, int level)
    {
        PlayerPrefs.SetInt("Level-" + category +"-" + level, 1);
    }

}
