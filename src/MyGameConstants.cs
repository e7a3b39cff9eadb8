using UnityEngine;

/// <summary>
/// Connection strings of the two databases: the questions that ship with the game and the player's
/// game state.
/// </summary>
public class MyGameConstants
{
	public static string DB_CONNECTION_STRING_FILE_QUESTION = "URI=file:" + Application.persistentDataPath + "/question.db";
	public static string DB_CONNECTION_STRING_FILE_GAMESTATE = "URI=file:" + Application.persistentDataPath + "/gamestate.db";
}
