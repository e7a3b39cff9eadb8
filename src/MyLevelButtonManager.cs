using UnityEngine;

/// <summary>
/// The widgets of a level button: the logo image and a solved mark.
/// </summary>
public class MyLevelButtonManager : MonoBehaviour
{
	public UISprite LevelImage;
	public GameObject SolvedMark;

	public string Image
	{
		set { LevelImage.spriteName = value; }
	}

	public bool IsSolvedLevel
	{
		set { SolvedMark.SetActive(value); }
	}
}
