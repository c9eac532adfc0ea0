/*
 * Keeps the first SoundManager across scene loads as the shared Instance and plays the click and
 * brick clips through its AudioSource. Muting is stored in the SoundOff pref (1 means off) and
 * read back when an instance starts.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	[SerializeField]
	private AudioClip _click;

	[SerializeField]
	private AudioClip _brick;

	private AudioSource _audioSource;

	public static SoundManager Instance
	{
		get;
		set;
	}

	void Start()
	{
		if (SoundManager.Instance != null)
		{
			return;
		}
		DontDestroyOnLoad(this.gameObject);
		SoundManager.Instance = this;
		_audioSource = GetComponent<AudioSource>();
		_audioSource.mute = PlayerPrefs.GetInt("SoundOff") == 1;
	}

	public void PlaySound()
	{
		_audioSource.PlayOneShot(_click);
	}

	public void BrickSound()
	{
		_audioSource.PlayOneShot(_brick);
	}

	public void SoundOff()
	{
		_audioSource.mute = true;
		PlayerPrefs.SetInt("SoundOff", 1);
	}

	public void SoundOn()
	{
		_audioSource.mute = false;
		PlayerPrefs.SetInt("SoundOff", 0);
	}
}
