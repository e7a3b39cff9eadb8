/// <summary>
/// The screens that can be opened, by the name of their object under "/UI Root/Camera".
/// </summary>
public enum MyScreensEnum
{
	ChooseStageScreen,
	ChooseLevelScreen,
	PlayScreen
}
