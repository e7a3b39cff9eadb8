using UnityEngine;

/// <summary>
/// Switches screens. Lives on the "GameManager" object.
/// </summary>
public class MyScreensLoader : MonoBehaviour
{
	/// <summary>
	/// Activates the screen of that name and deactivates the others, so the opened screen's
	/// OnEnable builds it. GameObject.Find can't see an inactive screen, so the screens are reached
	/// as children of the camera.
	/// </summary>
	public void OpenSpecificScreen(MyScreensEnum screen)
	{
		Transform screens = GameObject.Find("/UI Root/Camera").transform;
		for (int i = 0; i < screens.childCount; i++)
		{
			GameObject screenGO = screens.GetChild(i).gameObject;
			screenGO.SetActive(screenGO.name == screen.ToString());
		}
	}
}
