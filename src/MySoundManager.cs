using UnityEngine;

/// <summary>
/// Plays the menu sounds. Lives on the "SoundManager" object, beside its AudioSource.
/// </summary>
public class MySoundManager : MonoBehaviour
{
	public AudioClip SoundClick;

	public void PlaySoundClick()
	{
		GetComponent<AudioSource>().PlayOneShot(SoundClick);
	}
}
