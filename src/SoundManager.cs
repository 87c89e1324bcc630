/*
 * Keeps a single music and effects player across scene loads. The first instance survives through
 * DontDestroyOnLoad, and any later copy, such as the one built when the menu loads again, destroys
 * itself.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public AudioSource musicSource;
	public AudioSource soundSource;
	public AudioClip mainMenuMusic;
	public AudioClip buttonClick;

	public static SoundManager _SoundManager;

	void Awake ()
	{
		if (_SoundManager == null) {
			_SoundManager = this;
			DontDestroyOnLoad (this.gameObject);
		} else {
			Destroy (this.gameObject);
		}
	}

	public void playMainMenuSounds ()
	{
		musicSource.clip = mainMenuMusic;
		musicSource.loop = true;
		musicSource.Play ();
	}

	public void playButtonClickSound ()
	{
		soundSource.PlayOneShot (buttonClick);
	}
}
