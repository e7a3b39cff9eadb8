/*
 * Builds the stage grid for the saved category and decides which stages are unlocked. It first
 * counts all solved levels of the category in the game-state database. It then reads each STAGE
 * row from the question database and unlocks a stage when its levels_to_unlock value is at most
 * that count. Unlocked buttons show solved/total progress and respond to clicks. Locked buttons
 * show a localized threshold message and get no click handler. A click decodes the stage from the
 * button name, saves it and opens ChooseLevelScreen.
 */
using UnityEngine;
using Mono.Data.Sqlite;

public class MyChooseStageScreenManager : MonoBehaviour 
{
	public GameObject EnabledStageButton_Prefab;
	public GameObject DisabledStageButton_Prefab;

    public UILabel CoinLabel;
	public UILabel CategoryLabel;
	public UILabel LevelLabel;

	void OnEnable()
	{		
		RefreshTopBarText();		
		DestroyStageButtons();
		LoadStageButtons();		
	}    

    void OnApplicationPause(bool pause) 
    {
        if( ! pause )
        {
            OnEnable();
        }     
    }

	void RefreshTopBarText()
	{
		CategoryLabel.text = Localization.Get("AppName");
		LevelLabel.text = Localization.Get("ChooseStage");

        CoinLabel.text = MyPlayerPrefsManager.loadCoin().ToString();
	}

	void DestroyStageButtons()
	{
		GameObject StageButtonsGridGO = GameObject.Find("/UI Root/Camera/ChooseStageScreen/Scrollview/Grid");
		while(StageButtonsGridGO.transform.childCount > 0)
		{
			NGUITools.Destroy(StageButtonsGridGO.transform.GetChild(0).gameObject);
		}
		StageButtonsGridGO.GetComponent<UIGrid>().Reposition();
	}

	void LoadStageButtons()
	{
		int receivedCategory = MyPlayerPrefsManager.loadCategoryToPlay();
		
		// Counts solved levels across every stage of the category, not per stage; this single
		// number gates all stages.
		int numberOfRows = 0;
		
		// Select all solved levels from InternalDB
		MyDatabaseManager dbManager = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
		string SQLquery = "Select COUNT(*) as NumberOfRows from SOLVEDLEVELS where category=" + receivedCategory + " order by stage";
		SqliteDataReader reader = dbManager.ExecuteQuery(SQLquery);
		// COUNT(*) always yields exactly one row, 0 when nothing is solved, so a single Read is
		// enough.
		reader.Read();
		numberOfRows = int.Parse(reader["NumberOfRows"].ToString());
		reader.Close();
		// The game-state connection is closed before the question database is opened, reusing the
		// same variables.
		dbManager.CloseSqlConnection();

		// Select all stages from GameDB
		dbManager = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_QUESTION);
		SQLquery = "Select * from STAGE where category=" + receivedCategory + " order by stage";
		reader = dbManager.ExecuteQuery(SQLquery);
		
		GameObject StageButtonsGridGO = GameObject.Find("/UI Root/Camera/ChooseStageScreen/Scrollview/Grid");
		
		while (reader.Read())
		{
			int localLevelsToUnlock = int.Parse(reader["levels_to_unlock"].ToString());
			int localStage = int.Parse(reader["stage"].ToString());
				
			// Example: a stage needing 10 solved levels is unlocked when 12 are solved and locked
			// when only 8 are.
			if(localLevelsToUnlock <= numberOfRows)
			{
				// Adding Enabled Stage Button
				GameObject newStageButtonGO = NGUITools.AddChild(StageButtonsGridGO,EnabledStageButton_Prefab);
				
				// The stage is stored in the name with an offset of 5000: stage 4 becomes "5004",
				// and StageButtonOnClick subtracts 5000 again.
				newStageButtonGO.name = (localStage + 5000).ToString();
				UIEventListener.Get(newStageButtonGO).onClick = StageButtonOnClick;
                newStageButtonGO.GetComponent<MyStageButtonManager>().StageText = Localization.Get("Stage") + " " + localStage.ToString();
				
				int totalNumberOfLevels = MyDatabaseManager.LoadNumberOfLevelsFromDB(receivedCategory, localStage);
				int numberOfSolvedLevels = MyDatabaseManager.GetNumberOfSolvedLevelFromDB(receivedCategory, localStage);

				// The float cast keeps the fraction: 3 solved of 12 gives 0.25, and the text below
				// reads "3/12".
				newStageButtonGO.GetComponent<MyStageButtonManager>().StageProgressValue = (float)numberOfSolvedLevels/totalNumberOfLevels;
				
				newStageButtonGO.GetComponent<MyStageButtonManager>().StageProgressBarText = "" + numberOfSolvedLevels + "/" + totalNumberOfLevels;
				
				// Solved is true only when every level of the stage is solved.
				if(numberOfSolvedLevels == totalNumberOfLevels)
				{
					newStageButtonGO.GetComponent<MyStageButtonManager>().Solved = true;
				}
				else
				{
					newStageButtonGO.GetComponent<MyStageButtonManager>().Solved = false;
				}
			}
			else
			{
				// Adding Disabled Stage Button
				GameObject newStageButtonGO = NGUITools.AddChild(StageButtonsGridGO,DisabledStageButton_Prefab);
				
				newStageButtonGO.name = (localStage + 5000).ToString();
                newStageButtonGO.GetComponent<MyStageButtonManager>().StageText = Localization.Get("Stage") + " " + localStage.ToString();
				newStageButtonGO.GetComponent<MyStageButtonManager>().StageProgressValue = 0;
                // The localized template's {0} is replaced by the number of solved levels needed
                // to unlock the stage.
                newStageButtonGO.GetComponent<MyStageButtonManager>().StageProgressBarText = string.Format(Localization.Get("LockedUntil"),localLevelsToUnlock);
				// Locked buttons also get Solved set to true.
				newStageButtonGO.GetComponent<MyStageButtonManager>().Solved = true;
			}
		}
		StageButtonsGridGO.GetComponent<UIGrid>().Reposition();
		GameObject StageButtonsScrollViewGO = GameObject.Find("/UI Root/Camera/ChooseStageScreen/Scrollview");
		StageButtonsScrollViewGO.GetComponent<UIScrollBar>().value = 0;
		
		reader.Close();
		dbManager.CloseSqlConnection();
	}

	void StageButtonOnClick(GameObject ReceivedGO)
	{
		// Play Sound
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();

		int receivedStage = int.Parse(ReceivedGO.name) - 5000;
		
		// The stage is saved before the level screen opens, because that screen reads both the
		// saved category and the saved stage to build its query.
		MyPlayerPrefsManager.saveStageToPlay(receivedStage);		
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.ChooseLevelScreen);
	}

}
