// The engine's part, and no more: builds what the scene and the prefabs would hold, shows the
// category screen, then delivers each argument as a user action and prints the active screen.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		BuildScene().SetActive(true);
		Console.Write(Show());
		foreach (string action in args)
		{
			Console.WriteLine("> " + action);
			Act(action);
			Console.Write(Show());
		}
	}

	/// <summary>
	/// Builds the scene with its screens inactive, their fields set, and returns ChooseCategoryScreen.
	/// </summary>
	public static GameObject BuildScene()
	{
		GameObject camera = Child(new GameObject("UI Root"), "Camera");
		GameObject soundManager = new GameObject("SoundManager");
		soundManager.AddComponent<AudioSource>();
		soundManager.AddComponent<MySoundManager>().SoundClick = new AudioClip { name = "click" };
		new GameObject("GameManager").AddComponent<MyScreensLoader>();

		MyChooseCategoryScreenManager category = Screen<MyChooseCategoryScreenManager>(camera, "ChooseCategoryScreen", out GameObject categoryGrid);
		for (int i = 1; i <= 8; i++)
		{
			GameObject button = StageButton(categoryGrid, "Button_Category" + i);
			button.GetComponent<MyStageButtonManager>().StageText = "Category " + i;
			typeof(MyChooseCategoryScreenManager).GetField(button.name).SetValue(category, button);
		}

		MyChooseStageScreenManager stage = Screen<MyChooseStageScreenManager>(camera, "ChooseStageScreen", out _);
		stage.EnabledStageButton_Prefab = StageButton(null, "EnabledStageButton");
		stage.DisabledStageButton_Prefab = StageButton(null, "DisabledStageButton");

		MyChooseLevelScreenManager level = Screen<MyChooseLevelScreenManager>(camera, "ChooseLevelScreen", out _);
		level.LevelButtonWithImage_Prefab = new GameObject("LevelButtonWithImage");
		MyLevelButtonManager levelButton = level.LevelButtonWithImage_Prefab.AddComponent<MyLevelButtonManager>();
		levelButton.LevelImage = Widget<UISprite>(level.LevelButtonWithImage_Prefab, "Image");
		levelButton.SolvedMark = Child(level.LevelButtonWithImage_Prefab, "Solved");

		Child(camera, "PlayScreen").SetActive(false);
		return category.gameObject;
	}

	/// <summary>
	/// A button name taps that button of the active screen; "resume" tells the active screen that
	/// the app is back from pause.
	/// </summary>
	public static void Act(string action)
	{
		GameObject screen = ActiveScreen();
		if (action == "resume")
		{
			screen.SendMessage("OnApplicationPause", false);
			return;
		}
		GameObject button = GameObject.Find("/UI Root/Camera/" + screen.name + "/Scrollview/Grid/" + action);
		if (button == null)
			Console.WriteLine("no button " + action + " on " + screen.name);
		else
			button.SendMessage("OnClick");
	}

	public static GameObject ActiveScreen()
	{
		Transform screens = GameObject.Find("/UI Root/Camera").transform;
		for (int i = 0; i < screens.childCount; i++)
			if (screens.GetChild(i).gameObject.activeSelf) return screens.GetChild(i).gameObject;
		return null;
	}

	/// <summary>
	/// The active screen, its top bar, and each grid button with its widgets' values.
	/// </summary>
	public static string Show()
	{
		GameObject screen = ActiveScreen();
		string text = "[" + screen.name + "]" + Widgets(screen) + "\n";
		GameObject grid = GameObject.Find("/UI Root/Camera/" + screen.name + "/Scrollview/Grid");
		for (int i = 0; grid != null && i < grid.transform.childCount; i++)
		{
			GameObject button = grid.transform.GetChild(i).gameObject;
			text += "  " + button.name + (button.GetComponent<UIEventListener>() == null ? "" : " (tap)") + Widgets(button) + "\n";
		}
		return text;
	}

	static string Widgets(GameObject parent)
	{
		string text = "";
		for (int i = 0; i < parent.transform.childCount; i++)
		{
			GameObject widget = parent.transform.GetChild(i).gameObject;
			if (widget.GetComponent<UILabel>() != null)
				text += " " + widget.name + "=\"" + widget.GetComponent<UILabel>().text + "\"";
			else if (widget.GetComponent<UISlider>() != null)
				text += " " + widget.name + "=" + widget.GetComponent<UISlider>().value.ToString("0.##", CultureInfo.InvariantCulture);
			else if (widget.GetComponent<UISprite>() != null)
				text += " " + widget.name + "=" + widget.GetComponent<UISprite>().spriteName;
			else if (widget.transform.childCount == 0)
				text += " " + widget.name + "=" + (widget.activeSelf ? "shown" : "hidden");
		}
		return text;
	}

	/// <summary>
	/// An inactive screen with its manager, top-bar labels, and Scrollview with its Grid.
	/// </summary>
	static T Screen<T>(GameObject camera, string name, out GameObject grid) where T : MonoBehaviour, new()
	{
		GameObject screen = Child(camera, name);
		screen.SetActive(false);
		T manager = screen.AddComponent<T>();
		foreach (string label in new[] { "CategoryLabel", "LevelLabel", "CoinLabel" })
			typeof(T).GetField(label).SetValue(manager, Widget<UILabel>(screen, label));
		grid = Widget<UIGrid>(Widget<UIScrollBar>(screen, "Scrollview").gameObject, "Grid").gameObject;
		return manager;
	}

	/// <summary>
	/// A stage or category button: title, progress bar, progress text and solved mark.
	/// </summary>
	static GameObject StageButton(GameObject parent, string name)
	{
		GameObject button = Child(parent, name);
		MyStageButtonManager manager = button.AddComponent<MyStageButtonManager>();
		manager.StageLabel = Widget<UILabel>(button, "Label");
		manager.ProgressBar = Widget<UISlider>(button, "ProgressBar");
		manager.ProgressBarLabel = Widget<UILabel>(button, "ProgressBarLabel");
		manager.SolvedMark = Child(button, "Solved");
		manager.SolvedMark.SetActive(false);
		return button;
	}

	static T Widget<T>(GameObject parent, string name) where T : Component, new()
	{
		return Child(parent, name).AddComponent<T>();
	}

	/// <summary>
	/// A new object under the parent, or a scene root when there is none.
	/// </summary>
	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}
}
