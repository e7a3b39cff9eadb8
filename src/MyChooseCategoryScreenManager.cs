/*
 * Shows eight category buttons with their completion progress, and turns a click on one of them
 * into a saved category choice followed by a switch to the stage-selection screen. Awake binds
 * each button to its own handler, which passes a fixed category number from 1 to 8 into
 * ExecuteSelectCategory. That method plays a click sound, stores the number through
 * MyPlayerPrefsManager and asks the GameManager's MyScreensLoader to open ChooseStageScreen. Each
 * time the screen is enabled, or the app resumes, OnEnable rewrites the top-bar labels, recomputes
 * every category's progress from database counts and scrolls the list back to its start.
 */
using UnityEngine;

public class MyChooseCategoryScreenManager : MonoBehaviour 
{
		
	/// <summary>
	/// Holds the coin count read from MyPlayerPrefsManager, rewritten on every enable or resume.
	/// </summary>
	public UILabel CoinLabel;

	public UILabel CategoryLabel;
	public UILabel LevelLabel;

    /// <summary>
    /// Each of the eight buttons must carry a MyStageButtonManager component, because
    /// RefreshCategoriesCompletion writes progress into it. The digit in the field name is the
    /// category id its handler passes on.
    /// </summary>
    public GameObject Button_Category1;
    public GameObject Button_Category2;
    public GameObject Button_Category3;
    public GameObject Button_Category4;
    public GameObject Button_Category5;
    public GameObject Button_Category6;
    public GameObject Button_Category7;
    public GameObject Button_Category8;

    /// <summary>
    /// Assigning onClick with = replaces whatever listener the button already had rather than
    /// adding a second one.
    /// </summary>
    void Awake() 
    {
        UIEventListener.Get(Button_Category1).onClick = Button_Category1_OnClick;
        UIEventListener.Get(Button_Category2).onClick = Button_Category2_OnClick;
        UIEventListener.Get(Button_Category3).onClick = Button_Category3_OnClick;
        UIEventListener.Get(Button_Category4).onClick = Button_Category4_OnClick;
        UIEventListener.Get(Button_Category5).onClick = Button_Category5_OnClick;
        UIEventListener.Get(Button_Category6).onClick = Button_Category6_OnClick;
        UIEventListener.Get(Button_Category7).onClick = Button_Category7_OnClick;
        UIEventListener.Get(Button_Category8).onClick = Button_Category8_OnClick;
    }

    /// <summary>
    /// The clicked object is ignored; the category comes only from which handler Awake bound to the
    /// button.
    /// </summary>
    void Button_Category1_OnClick (GameObject receivedGO)
    {
        ExecuteSelectCategory(1);
    }

    void Button_Category2_OnClick (GameObject receivedGO)
    {
        ExecuteSelectCategory(2);
    }

    void Button_Category3_OnClick (GameObject receivedGO)
    {
        ExecuteSelectCategory(3);
    }

    void Button_Category4_OnClick (GameObject receivedGO)
    {
        ExecuteSelectCategory(4);
    }

    void Button_Category5_OnClick (GameObject receivedGO)
    {
        ExecuteSelectCategory(5);
    }

    void Button_Category6_OnClick (GameObject receivedGO)
    {
        ExecuteSelectCategory(6);
    }

    void Button_Category7_OnClick (GameObject receivedGO)
    {
        ExecuteSelectCategory(7);
    }

    void Button_Category8_OnClick (GameObject receivedGO)
    {
        ExecuteSelectCategory(8);
    }

    /// <summary>
    /// The category is saved before the stage screen is opened, because that screen reads it back
    /// through loadCategoryToPlay when it builds its buttons. Objects named SoundManager and
    /// GameManager must exist in the scene, or Find returns null and the GetComponent call throws.
    /// </summary>
    void ExecuteSelectCategory(int category)
    {
        // Play Sound
        GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();

        // Save Setting
        MyPlayerPrefsManager.saveCategoryToPlay(category);

        // load next screen                                    
        GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.ChooseStageScreen);
    }

	/// <summary>
	/// Runs on every activation, so the coin count and progress bars show levels solved since the
	/// last visit.
	/// </summary>
	void OnEnable()
	{	
		RefreshTopBarText();
        RefreshCategoriesCompletion();

        // Reset Scrollview scroll bar
        GameObject scrollView = GameObject.Find("/UI Root/Camera/ChooseCategoryScreen/Scrollview");
        // A value of 0 puts the scroll bar back at its start, so the list always opens at the
        // first category.
        scrollView.GetComponent<UIScrollBar>().value = 0;           
	}

    /// <summary>
    /// Unity calls this with false when the app resumes. Re-running OnEnable picks up coins or
    /// progress that may have changed while the app was paused.
    /// </summary>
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
		LevelLabel.text = Localization.Get("ChooseCategory");

        CoinLabel.text = MyPlayerPrefsManager.loadCoin().ToString();
	}

	/// <summary>
	/// Repeats the same four steps for categories 1 to 8, each reading the solved count and total
	/// level count for that category from MyDatabaseManager.
	/// </summary>
	void RefreshCategoriesCompletion()
	{
		// Category 1
		int numberOfSolvedLevelsFromCategory = MyDatabaseManager.GetNumberOfSolvedLevelFromDB(1);
		int totalNumberOfLevelsFromCategory =  MyDatabaseManager.LoadNumberOfLevelsFromDB(1);
		// The float cast comes before the division so the result is a fraction. For 7 solved of 30
		// this gives 0.2333, while plain integer division would give 0 and leave the bar empty.
		Button_Category1.GetComponent<MyStageButtonManager>().StageProgressValue = (float) numberOfSolvedLevelsFromCategory / totalNumberOfLevelsFromCategory;
		// The int cast truncates: 7 of 30 gives 23.33, shown as 23, and 29 of 30 gives 96.67,
		// shown as 96. The text reaches 100 only when every level is solved.
		int percentOfCompletion = (int) ((float) numberOfSolvedLevelsFromCategory / totalNumberOfLevelsFromCategory * 100);
		// Produces the localized word, a colon, the number and a percent sign, for example
		// "<Completed>:23%".
		Button_Category1.GetComponent<MyStageButtonManager>().StageProgressBarText = Localization.Get("Completed") + ":" + percentOfCompletion.ToString()+"%" ;

		// Category 2
		numberOfSolvedLevelsFromCategory = MyDatabaseManager.GetNumberOfSolvedLevelFromDB(2);
		totalNumberOfLevelsFromCategory =  MyDatabaseManager.LoadNumberOfLevelsFromDB(2);
		Button_Category2.GetComponent<MyStageButtonManager>().StageProgressValue = (float) numberOfSolvedLevelsFromCategory / totalNumberOfLevelsFromCategory;
		percentOfCompletion = (int) ((float) numberOfSolvedLevelsFromCategory / totalNumberOfLevelsFromCategory * 100);
		Button_Category2.GetComponent<MyStageButtonManager>().StageProgressBarText = Localization.Get("Completed") + ":" + percentOfCompletion.ToString()+"%" ;
		
		// Category 3
		numberOfSolvedLevelsFromCategory = MyDatabaseManager.GetNumberOfSolvedLevelFromDB(3);
		totalNumberOfLevelsFromCategory =  MyDatabaseManager.LoadNumberOfLevelsFromDB(3);
		Button_Category3.GetComponent<MyStageButtonManager>().StageProgressValue = (float) numberOfSolvedLevelsFromCategory / totalNumberOfLevelsFromCategory;
		percentOfCompletion = (int) ((float) numberOfSolvedLevelsFromCategory / totalNumberOfLevelsFromCategory * 100);
		Button_Category3.GetComponent<MyStageButtonManager>().StageProgressBarText = Localization.Get("Completed") + ":" + percentOfCompletion.ToString()+"%" ;
		
		// Category 4
		numberOfSolvedLevelsFromCategory = MyDatabaseManager.GetNumberOfSolvedLevelFromDB(4);
		totalNumberOfLevelsFromCategory =  MyDatabaseManager.LoadNumberOfLevelsFromDB(4);
		Button_Category4.GetComponent<MyStageButtonManager>().StageProgressValue = (float) numberOfSolvedLevelsFromCategory / totalNumberOfLevelsFromCategory;
		percentOfCompletion = (int) ((float) numberOfSolvedLevelsFromCategory / totalNumberOfLevelsFromCategory * 100);
		Button_Category4.GetComponent<MyStageButtonManager>().StageProgressBarText = Localization.Get("Completed") + ":" + percentOfCompletion.ToString()+"%" ;
		
		// Category 5
		numberOfSolvedLevelsFromCategory = MyDatabaseManager.GetNumberOfSolvedLevelFromDB(5);
		totalNumberOfLevelsFromCategory =  MyDatabaseManager.LoadNumberOfLevelsFromDB(5);
		Button_Category5.GetComponent<MyStageButtonManager>().StageProgressValue = (float) numberOfSolvedLevelsFromCategory / totalNumberOfLevelsFromCategory;
		percentOfCompletion = (int) ((float) numberOfSolvedLevelsFromCategory / totalNumberOfLevelsFromCategory * 100);
		Button_Category5.GetComponent<MyStageButtonManager>().StageProgressBarText = Localization.Get("Completed") + ":" + percentOfCompletion.ToString()+"%" ;
		
		// Category 6
		numberOfSolvedLevelsFromCategory = MyDatabaseManager.GetNumberOfSolvedLevelFromDB(6);
		totalNumberOfLevelsFromCategory =  MyDatabaseManager.LoadNumberOfLevelsFromDB(6);
		Button_Category6.GetComponent<MyStageButtonManager>().StageProgressValue = (float) numberOfSolvedLevelsFromCategory / totalNumberOfLevelsFromCategory;
		percentOfCompletion = (int) ((float) numberOfSolvedLevelsFromCategory / totalNumberOfLevelsFromCategory * 100);
		Button_Category6.GetComponent<MyStageButtonManager>().StageProgressBarText = Localization.Get("Completed") + ":" + percentOfCompletion.ToString()+"%" ;

		// Category 7
		numberOfSolvedLevelsFromCategory = MyDatabaseManager.GetNumberOfSolvedLevelFromDB(7);
		totalNumberOfLevelsFromCategory =  MyDatabaseManager.LoadNumberOfLevelsFromDB(7);
		Button_Category7.GetComponent<MyStageButtonManager>().StageProgressValue = (float) numberOfSolvedLevelsFromCategory / totalNumberOfLevelsFromCategory;
		percentOfCompletion = (int) ((float) numberOfSolvedLevelsFromCategory / totalNumberOfLevelsFromCategory * 100);
		Button_Category7.GetComponent<MyStageButtonManager>().StageProgressBarText = Localization.Get("Completed") + ":" + percentOfCompletion.ToString()+"%" ;

		// Category 8
		numberOfSolvedLevelsFromCategory = MyDatabaseManager.GetNumberOfSolvedLevelFromDB(8);
		totalNumberOfLevelsFromCategory =  MyDatabaseManager.LoadNumberOfLevelsFromDB(8);
		Button_Category8.GetComponent<MyStageButtonManager>().StageProgressValue = (float) numberOfSolvedLevelsFromCategory / totalNumberOfLevelsFromCategory;
		percentOfCompletion = (int) ((float) numberOfSolvedLevelsFromCategory / totalNumberOfLevelsFromCategory * 100);
		Button_Category8.GetComponent<MyStageButtonManager>().StageProgressBarText = Localization.Get("Completed") + ":" + percentOfCompletion.ToString()+"%" ;
	}
}
