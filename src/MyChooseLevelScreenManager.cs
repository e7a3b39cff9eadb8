/*
 * Fills the level grid for the category and stage saved earlier in player prefs. On each enable or
 * resume it rewrites the top bar, destroys the old buttons and builds one image button per
 * QUESTION row for that category and stage. Each button gets a decrypted logo path and a solved
 * flag. The level number is kept in the button's name, and a click decodes it, saves it and opens
 * PlayScreen.
 */
using UnityEngine;
using Mono.Data.Sqlite;

public class MyChooseLevelScreenManager : MonoBehaviour 
{
	public GameObject LevelButtonWithNumber_Prefab;
	public GameObject LevelButtonWithImage_Prefab;

    public UILabel CoinLabel;
	public UILabel CategoryLabel;
	public UILabel LevelLabel;
			
    void OnApplicationPause(bool pause) 
    {
        if( ! pause )
        {
            OnEnable();
        }     
    }

	void OnEnable()
	{
		RefreshTopBarText();		
		// The old buttons are destroyed before the new ones load, so repeated enables never leave
		// duplicate buttons in the grid.
		DestroyLevelButtons();
		LoadLevelButtons();		
	}

	void RefreshTopBarText()
	{
		CategoryLabel.text = Localization.Get("AppName");
		LevelLabel.text = Localization.Get("ChooseLevel");

        CoinLabel.text = MyPlayerPrefsManager.loadCoin().ToString();
	}

	void DestroyLevelButtons()
	{
		GameObject LevelButtonsGridGO = GameObject.Find("/UI Root/Camera/ChooseLevelScreen/Scrollview/Grid");
		// Always removing child 0 works because NGUITools.Destroy detaches the child at once.
		// Object.Destroy alone is deferred to the end of the frame and would never lower
		// childCount.
		while(LevelButtonsGridGO.transform.childCount > 0)
		{
			NGUITools.Destroy(LevelButtonsGridGO.transform.GetChild(0).gameObject);
		}
		LevelButtonsGridGO.GetComponent<UIGrid>().Reposition();
	}

	void LoadLevelButtons()
	{
		int receivedCategory = MyPlayerPrefsManager.loadCategoryToPlay();
		int receivedStage = MyPlayerPrefsManager.loadStageToPlay();

		MyDatabaseManager dbManager = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_QUESTION);
		SqliteDataReader reader;
		// Rows come back ascending by level, and buttons are added in that order.
		string SQLquery = "Select * from QUESTION where category=" + receivedCategory + " and stage=" + receivedStage + " order by level";
		reader= dbManager.ExecuteQuery(SQLquery);

		GameObject LevelButtonsGridGO = GameObject.Find("/UI Root/Camera/ChooseLevelScreen/Scrollview/Grid");
		while (reader.Read())
		{
			int localLevel = int.Parse(reader["level"].ToString());

            GameObject newLevelButtonGO = NGUITools.AddChild(LevelButtonsGridGO,LevelButtonWithImage_Prefab);
			// Builds a resource path under a folder named after the category, for example
			// "category3/" followed by the decrypted logo_question value.
			newLevelButtonGO.GetComponent<MyLevelButtonManager>().Image = "category" + receivedCategory + "/"+ MySecurityManager.AES_Decrypt(reader["logo_question"].ToString(),"YOUR_ENCRYPTION_KEY");
			// The level is stored in the name with an offset of 6000: level 12 becomes "6012", and
			// LevelButtonOnClick subtracts 6000 to get 12 back.
			newLevelButtonGO.name = (localLevel + 6000).ToString();
			UIEventListener.Get(newLevelButtonGO).onClick = LevelButtonOnClick;
							
			if(MyDatabaseManager.VerifyIfSolvedLevelFromDB(receivedCategory, receivedStage,localLevel))
			{
				newLevelButtonGO.GetComponent<MyLevelButtonManager>().IsSolvedLevel = true;
			}
			else
			{
				newLevelButtonGO.GetComponent<MyLevelButtonManager>().IsSolvedLevel = false;

			}
		}
		LevelButtonsGridGO.GetComponent<UIGrid>().Reposition();

		GameObject LevelButtonsScrollViewGO = GameObject.Find("/UI Root/Camera/ChooseLevelScreen/Scrollview");
		LevelButtonsScrollViewGO.GetComponent<UIScrollBar>().value = 0;

		// The reader is closed before its connection.
		reader.Close();
		dbManager.CloseSqlConnection();
	}
	 
	private void LevelButtonOnClick(GameObject ReceivedGO)
	{
		// Play Sound
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();

		// Depends on the numeric name set when the button was created; a name that is not a number
		// would make int.Parse throw.
		MyPlayerPrefsManager.saveLevelToPlay(int.Parse(ReceivedGO.name) - 6000);		
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.PlayScreen);
	}	
}
