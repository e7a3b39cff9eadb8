/// <summary>
/// The stored logo names are meant to stay hidden from a reader. This project writes no working
/// decoder: AES_Decrypt hands the stored value back unchanged, and question.sql holds plain names.
/// </summary>
public class MySecurityManager
{
	public static string AES_Decrypt(string text, string key)
	{
		return text;
	}
}
