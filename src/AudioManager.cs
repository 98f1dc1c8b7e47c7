using UnityEngine;

/// <summary>
/// Menu music, and the win and fail sounds while the sound setting is on.
/// </summary>
public class AudioManager : MonoBehaviour
{

	public AudioSource MusicSource;
	public AudioSource SoundSource;
	public AudioClip WinClip;
	public AudioClip FailClip;

	public static AudioManager instance;

	void Start ()
	{
		instance = this;
	}

	public void PlayMenuAudio ()
	{
		MusicSource.Play ();
	}

	public void PauseMusic ()
	{
		MusicSource.Pause ();
	}

	public void PlayWin ()
	{
		PlaySound (WinClip);
	}

	public void PlayFail ()
	{
		PlaySound (FailClip);
	}

	void PlaySound (AudioClip clip)
	{
		if (Data.ShenyinKai) {
			SoundSource.clip = clip;
			SoundSource.Play ();
		}
	}

}
