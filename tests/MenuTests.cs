/*
 * Drives the real menu through Program.Act and checks labels, bars and markers found by path under
 * the camera. A static constructor builds the scene once; each test calls Start, which rewrites
 * SOLVEDLEVELS, sends Console to its own writer, hides the active screen and reactivates the
 * category screen so its OnEnable reruns. Clicks are counted from the "sound: click" lines the
 * AudioSource stub writes. PlayerPrefs values a test does not set carry over from earlier tests.
 */
using System.IO;
using Mono.Data.Sqlite;
using UnityEngine;
using Xunit;

/// <summary>
/// The menu as the example runs it: one scene and one pair of databases, shared by every test.
/// Each test starts on the category screen and taps its way on.
/// </summary>
public class MenuTests
{
	static readonly GameObject categoryScreen;
	readonly StringWriter output = new StringWriter();

	static MenuTests()
	{
		categoryScreen = Program.BuildScene();
	}

	void Start(params int[][] solvedLevels)
	{
		Solve(solvedLevels);
		System.Console.SetOut(output);
		// Deactivating first makes the next SetActive(true) a real activation, which fires
		// OnEnable even when the category screen was already showing.
		Program.ActiveScreen()?.SetActive(false);
		categoryScreen.SetActive(true);
	}

	/// <summary>
	/// Leaves exactly these (category, stage, level) rows in SOLVEDLEVELS.
	/// </summary>
	static void Solve(params int[][] solvedLevels)
	{
		using (SqliteConnection connection = new SqliteConnection(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE))
		{
			connection.Open();
			new SqliteCommand("Delete from SOLVEDLEVELS", connection).ExecuteNonQuery();
			foreach (int[] level in solvedLevels)
			{
				SqliteCommand insert = new SqliteCommand("Insert into SOLVEDLEVELS values (@category, @stage, @level)", connection);
				insert.Parameters.AddWithValue("@category", level[0]);
				insert.Parameters.AddWithValue("@stage", level[1]);
				insert.Parameters.AddWithValue("@level", level[2]);
				insert.ExecuteNonQuery();
			}
		}
	}

	static GameObject Find(string path)
	{
		return GameObject.Find("/UI Root/Camera/" + path);
	}

	static string Text(string path)
	{
		return Find(path).GetComponent<UILabel>().text;
	}

	static float Bar(string path)
	{
		return Find(path).GetComponent<UISlider>().value;
	}

	int Clicks()
	{
		// Splitting gives one more piece than matches: two clicks give three pieces, so 2.
		return output.ToString().Split("sound: click").Length - 1;
	}

	[Fact]
	public void CategoryScreenShowsTopBarAndTruncatedCompletionAgainOnResume()
	{
		PlayerPrefs.SetInt("Coin", 25);
		Start(new[] { 2, 1, 1 });
		Assert.Equal("Logos", Text("ChooseCategoryScreen/CategoryLabel"));
		Assert.Equal("Choose a category", Text("ChooseCategoryScreen/LevelLabel"));
		Assert.Equal("25", Text("ChooseCategoryScreen/CoinLabel"));
		Assert.Equal("Completed:0%", Text("ChooseCategoryScreen/Scrollview/Grid/Button_Category1/ProgressBarLabel"));
		// One solved row of category 2's three levels shows 33%, and two show 66% below rather
		// than 67%, so the percentage is truncated.
		Assert.Equal("Completed:33%", Text("ChooseCategoryScreen/Scrollview/Grid/Button_Category2/ProgressBarLabel"));

		Solve(new[] { 2, 1, 1 }, new[] { 2, 1, 2 });
		PlayerPrefs.SetInt("Coin", 30);
		// The screen is not reactivated, so the new coin and progress values must arrive through
		// the OnApplicationPause(false) message that "resume" sends.
		Program.Act("resume");
		Assert.Equal("30", Text("ChooseCategoryScreen/CoinLabel"));
		Assert.Equal("Completed:66%", Text("ChooseCategoryScreen/Scrollview/Grid/Button_Category2/ProgressBarLabel"));
		Assert.Equal(2f / 3f, Bar("ChooseCategoryScreen/Scrollview/Grid/Button_Category2/ProgressBar"));
	}

	[Fact]
	public void TappingACategorySavesItAndOpensItsStages()
	{
		Start();
		Program.Act("Button_Category3");
		Assert.Equal(1, Clicks());
		Assert.Equal(3, MyPlayerPrefsManager.loadCategoryToPlay());
		Assert.Equal("ChooseStageScreen", Program.ActiveScreen().name);
		Assert.Equal("Choose a stage", Text("ChooseStageScreen/LevelLabel"));
	}

	[Fact]
	public void StageScreenOpensStagesAtTheirUnlockCountAndMarksOnlyFullySolvedOnes()
	{
		Start(new[] { 1, 1, 1 }, new[] { 1, 1, 2 }, new[] { 1, 1, 3 }, new[] { 1, 2, 1 });
		Program.Act("Button_Category1");
		string grid = "ChooseStageScreen/Scrollview/Grid";
		Assert.Equal(4, Find(grid).transform.childCount);
		Assert.Equal("Stage 1", Text(grid + "/5001/Label"));
		Assert.Equal("3/3", Text(grid + "/5001/ProgressBarLabel"));
		Assert.Equal(1f, Bar(grid + "/5001/ProgressBar"));
		// GameObject.Find skips inactive objects, so NotNull and Null here test whether the solved
		// mark is shown.
		Assert.NotNull(Find(grid + "/5001/Solved"));
		Assert.Equal("1/2", Text(grid + "/5002/ProgressBarLabel"));
		Assert.Null(Find(grid + "/5002/Solved"));
		// Stage 3 needs 4 solved levels of the category, and 4 are.
		Assert.Equal("0/1", Text(grid + "/5003/ProgressBarLabel"));
		Assert.NotNull(Find(grid + "/5003").GetComponent<UIEventListener>());
		Assert.Equal("Stage 4", Text(grid + "/5004/Label"));
		Assert.Equal(0f, Bar(grid + "/5004/ProgressBar"));
		Assert.Equal("Solve 5 levels to open", Text(grid + "/5004/ProgressBarLabel"));
		Assert.Null(Find(grid + "/5004").GetComponent<UIEventListener>());
	}

	[Fact]
	public void TappingAnOpenStageOpensItsLevelsAndALockedOneDoesNothing()
	{
		Start();
		Program.Act("Button_Category1");
		// With nothing solved, stage 2 is locked: the tap leaves the stage screen open and adds no
		// click to the one from the category tap.
		Program.Act("5002");
		Assert.Equal("ChooseStageScreen", Program.ActiveScreen().name);
		Assert.Equal(1, Clicks());

		Program.Act("5001");
		Assert.Equal(2, Clicks());
		Assert.Equal(1, MyPlayerPrefsManager.loadStageToPlay());
		Assert.Equal("ChooseLevelScreen", Program.ActiveScreen().name);
	}

	[Fact]
	public void LevelScreenShowsEachLevelOnceWithItsImageAndSolvedMark()
	{
		Start(new[] { 1, 1, 2 });
		Program.Act("Button_Category1");
		Program.Act("5001");
		// Resume rebuilds the level grid a second time, so a count of three shows the old buttons
		// were removed rather than added to.
		Program.Act("resume");
		string grid = "ChooseLevelScreen/Scrollview/Grid";
		Assert.Equal(3, Find(grid).transform.childCount);
		Assert.Equal("category1/sun", Find(grid + "/6001/Image").GetComponent<UISprite>().spriteName);
		Assert.Equal("category1/star", Find(grid + "/6003/Image").GetComponent<UISprite>().spriteName);
		Assert.Null(Find(grid + "/6001/Solved"));
		Assert.NotNull(Find(grid + "/6002/Solved"));
	}

	[Fact]
	public void TappingALevelSavesItAndOpensPlayScreen()
	{
		Start();
		Program.Act("Button_Category2");
		Program.Act("5001");
		Program.Act("6002");
		Assert.Equal(3, Clicks());
		// Read straight from PlayerPrefs, since MyPlayerPrefsManager has no loader for the level.
		Assert.Equal(2, PlayerPrefs.GetInt("LevelToPlay"));
		Assert.Equal("PlayScreen", Program.ActiveScreen().name);
	}
}
