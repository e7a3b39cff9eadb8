using UnityEngine;

/// <summary>
/// The player's choices and coins, kept in PlayerPrefs so that the next screen, and the next
/// session, can read them back.
/// </summary>
public class MyPlayerPrefsManager
{
	public static void saveCategoryToPlay(int category)
	{
		PlayerPrefs.SetInt("CategoryToPlay", category);
	}

	public static int loadCategoryToPlay()
	{
		return PlayerPrefs.GetInt("CategoryToPlay");
	}

	public static void saveStageToPlay(int stage)
	{
		PlayerPrefs.SetInt("StageToPlay", stage);
	}

	public static int loadStageToPlay()
	{
		return PlayerPrefs.GetInt("StageToPlay");
	}

	public static void saveLevelToPlay(int level)
	{
		PlayerPrefs.SetInt("LevelToPlay", level);
	}

	public static int loadCoin()
	{
		return PlayerPrefs.GetInt("Coin");
	}
}
