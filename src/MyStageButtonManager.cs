using UnityEngine;

/// <summary>
/// The widgets of a stage button, also used by the category buttons: a title, a progress bar with
/// its text, and a solved mark.
/// </summary>
public class MyStageButtonManager : MonoBehaviour
{
	public UILabel StageLabel;
	public UISlider ProgressBar;
	public UILabel ProgressBarLabel;
	public GameObject SolvedMark;

	public string StageText
	{
		set { StageLabel.text = value; }
	}

	public float StageProgressValue
	{
		set { ProgressBar.value = value; }
	}

	public string StageProgressBarText
	{
		set { ProgressBarLabel.text = value; }
	}

	public bool Solved
	{
		set { SolvedMark.SetActive(value); }
	}
}
