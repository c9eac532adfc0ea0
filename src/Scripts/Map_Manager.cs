/*
 * Runs the level-select map. It registers a static instance, seeds progress keys in PlayerPrefs,
 * numbers the level buttons and opens a play panel for the chosen level. Progress lives in
 * PlayerPrefs: key "N" holds a star value for level N, "TargetLevelN" holds its target,
 * "CurrentLevel" holds the selection and "Gold" holds the coins shown. GoToGame saves the camera
 * height that MapCamera restores on the next map load, then loads the "Game" scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;


public class Map_Manager : MonoBehaviour
{
	[SerializeField]
	private Text targetScore;


	[SerializeField]
	private Text levelText;

	[SerializeField]
	private Image star1;

	[SerializeField]
	private Image star2;

	[SerializeField]
	private Image star3;


	[SerializeField]
	private Button[] _levelsButtons;

	[SerializeField]
	private GameObject _playPanel;

	[SerializeField]
	private GameObject _settings;
	public Text Gold;



	public Sprite star;
	public Sprite lockLevel;
	public Sprite levelUnlock;

	public static Map_Manager Instance
	{
		get;
		set;
	}

	private int currentLevel;


	// Use this for initialization
	void Start()
	{
        // A second copy removes only this component, leaving its GameObject in the scene.
        if (Map_Manager.Instance != null)
        {
            DestroyImmediate(this);
            return;
        }

        Map_Manager.Instance = this;

		if (AdManager.Instance != null)
		{
			AdManager.Instance.HideBanner();
		}

		// GetInt gives 0 for a missing key, so level 1's entry becomes 1 on first run;
		// OnClickLevels shows 1 the same as 0, with no stars.
		if (PlayerPrefs.GetInt("1") == 0)
		{
			PlayerPrefs.SetInt("1", 1);
		}


		// Only level 1 gets a default target of 30 here.
		if (PlayerPrefs.GetInt("TargetLevel1") == 0)
		{
			PlayerPrefs.SetInt("TargetLevel1", 30);
		}






		for (int i = 0; i < _levelsButtons.Length; i++)
		{
			// Buttons are numbered in array order starting at 1, so inspector order decides which
			// level each button opens.
			_levelsButtons[i].GetComponent<Level>().SetLevel(i + 1);
		}

	}


	public Sprite GetLockSprite()
	{
		return lockLevel;
	}



	public void OnClickLevels(GameObject level)
	{

		if (SoundManager.Instance != null)
		{
			SoundManager.Instance.PlaySound();
		}

		currentLevel = level.GetComponent<Level>().LevelNumber;

		_playPanel.gameObject.SetActive(true);
		_playPanel.GetComponent<Animator>().SetBool("playCanvas", true);


		levelText.text = currentLevel.ToString();


		// A level whose target key was never set shows 0.
		targetScore.text = PlayerPrefs.GetInt("TargetLevel" + currentLevel.ToString()).ToString();
		int stars = PlayerPrefs.GetInt(currentLevel.ToString());


		// Stored value to stars shown: 2 or less shows none, except exactly 2 shows one; 3 shows
		// two; 4 shows three. Values above 4 leave the icons as they were.
		if (stars <= 2)
		{
			star1.gameObject.SetActive(stars == 2);
			star2.gameObject.SetActive(false);
			star3.gameObject.SetActive(false);
		}

		if (stars == 3)
		{
			star1.gameObject.SetActive(true);
			star2.gameObject.SetActive(true);
			star3.gameObject.SetActive(false);
		}

		if (stars == 4)
		{
			star1.gameObject.SetActive(true);
			star2.gameObject.SetActive(true);
			star3.gameObject.SetActive(true);
		}



		// GoToGame writes the same key again from currentLevel.
		PlayerPrefs.SetInt("CurrentLevel", level.GetComponent<Level>().LevelNumber);

	}

	void Update()
	{

		// Re-read every frame, so gold changed anywhere appears without any notification.
		Gold.text = PlayerPrefs.GetInt("Gold").ToString();
	}

	public void ClosePlay()
	{
		_playPanel.gameObject.SetActive(false);
		if (SoundManager.Instance != null)
		{
			SoundManager.Instance.PlaySound();
		}
	}



	public void ShowClose_settings()
	{

		if (SoundManager.Instance != null)
		{
			SoundManager.Instance.PlaySound();
		}

		// Toggles the settings panel on each press.
		if (_settings.gameObject.active)
		{
			_settings.gameObject.SetActive(false);
		}
		else
		{
			_settings.gameObject.SetActive(true);
		}


	}

	public void SoundOff()
	{
		if (SoundManager.Instance != null)
		{
			SoundManager.Instance.SoundOff();
		}
	}

	public void SoundOn()
	{
		if (SoundManager.Instance != null)
		{
			SoundManager.Instance.PlaySound();
		}

		if (SoundManager.Instance != null)
		{
			SoundManager.Instance.SoundOn();
		}
	}

	public void GoToStart()
	{
		Application.LoadLevel("Start");
		if (SoundManager.Instance != null)
		{
			SoundManager.Instance.PlaySound();
		}
	}

	public void GoToGame()
	{

        // Stores the camera height before leaving so MapCamera.Awake can restore the scroll
        // position on return.
        PlayerPrefs.SetFloat("Camera", Camera.main.transform.position.y);

		if (SoundManager.Instance != null)
		{
			SoundManager.Instance.PlaySound();
		}

        PlayerPrefs.SetInt("CurrentLevel", currentLevel);
		Application.LoadLevel("Game");
	}


	public void RateUs()
	{
		
		
        // Opens the store page only on Android or in the Windows editor; elsewhere nothing
        // happens.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
		}
		
	}








}
