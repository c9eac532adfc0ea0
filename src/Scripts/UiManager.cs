/*
 * Drives the in-game HUD and end-of-level screens. Init waits for LevelsManager to be ready, then
 * reads the level number, LimitLevel and three star thresholds. Every frame, Update reads
 * GameManager's state and score to refresh the score text, slider and star icons, and opens the
 * lose or win canvas when the state requires it. After a loss, a rewarded ad through UnityAds can
 * let AgainLevel add 3 to LimitLevel once per scene instead of reloading. The remaining handlers
 * toggle pause and load the Game or Map scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Advertisements;


public class UiManager : MonoBehaviour
{

	[SerializeField]
	private Slider _sliderBar;


	[SerializeField]
	private Text _limit;

	[SerializeField]
	private Text _level;

	[SerializeField]
	private Text _score;

	[SerializeField]
	private Text _target;

	[SerializeField]
	private Text _levelTextLose;

	[SerializeField]
	private Image _barImage;

	[SerializeField]
	private Image _star1;

	[SerializeField]
	private Image _star2;

	[SerializeField]
	private Image _star3;

	[SerializeField]
	private GameObject _winCanvas;

	[SerializeField]
	private GameObject _loseCanvas;

	[SerializeField]
	private GameObject _pauseCanvas;

	[SerializeField]
	private GameObject _rewardCanvas;
	[SerializeField]
	private GameObject _iapStore;



	[SerializeField]
	private Image _winStar1;

	[SerializeField]
	private Image _winStar2;

	[SerializeField]
	private Image _winStar3;

	[SerializeField]
	private Text _winScore;

	[SerializeField]
	private Text _loseScore;

	[SerializeField]
	private Text _loseTarget;

	[SerializeField]
	private Text _loseBricks;



	[SerializeField]
	private Button _rewardButton;




	private int _targetstar1;
	private int _targetstar2;
	private int _targetstar3;
	/// <summary>
	/// Set once a rewarded continue has been granted; after that GameOver no longer shows the
	/// reward button and AgainLevel always reloads.
	/// </summary>
	private bool _watchRewarded;







	void Start()
	{
		StartCoroutine(Init(0f));
	}

	void Awake()
	{
		if (AdManager.Instance != null)
		{
			AdManager.Instance.ShowBanner();

		}
	}

	IEnumerator Init(float waitTime)
	{
		// Polls once per frame until LevelsManager is ready, so the thresholds stay 0 until then.
		while (!LevelsManager.Instance.isReady)
		{
			yield return null;
		}
		_level.text = LevelsManager.Instance.LevelNumber.ToString();
		// When LevelsManager reports level 0, the saved CurrentLevel is shown instead.
		if (_level.text.Equals("0"))
		{
			_level.text = PlayerPrefs.GetInt("CurrentLevel").ToString();
		}
		_limit.text = LevelsManager.Instance.LimitLevel.ToString();
		_targetstar1 = LevelsManager.Instance.TargetStar1;
		_targetstar2 = LevelsManager.Instance.TargetStar2;
		_targetstar3 = LevelsManager.Instance.TargetStar3;
		_target.text = _targetstar1.ToString();
		// The slider reaches full at the third threshold.
		_sliderBar.maxValue = _targetstar3;
		print(_targetstar1 + " , " + _targetstar2 + " , " + _targetstar3);
	}

	void Update()
	{
		// Both checks run every frame while the state holds; GameOver and GameWin open their
		// canvas only once through their active checks.
		if (GameManager.Instance.CurrentGameState == GameManager.GameState.Lose)
		{
			GameOver();

		}
		if (GameManager.Instance.CurrentGameState == GameManager.GameState.Won)
		{
			GameWin();
		}

		// Negative limits are not shown, so the text keeps its last value.
		if (LevelsManager.Instance.LimitLevel >= 0)
		{
			_limit.text = LevelsManager.Instance.LimitLevel.ToString();

		}


		int scoreGame = GameManager.Instance.Score;
		_score.text = scoreGame.ToString();

		_sliderBar.value = scoreGame;

		CheckTargetStars(scoreGame);

	}

	void CheckTargetStars(int scoreGame)
	{
		// Stars light only in order and only strictly above each threshold. For example, with 30,
		// 60 and 90, a score of 61 lights stars 1 and 2 and the target shows 90. Stars are never
		// turned off here.
		if (scoreGame > _targetstar1)
		{
			_star1.gameObject.SetActive(true);
			_target.text = _targetstar2.ToString();

			if (scoreGame > _targetstar2)
			{
				_star2.gameObject.SetActive(true);
				_target.text = _targetstar3.ToString();

				if (scoreGame > _targetstar3)
				{
					_star3.gameObject.SetActive(true);
				}
			}
		}
	}

	void GameOver()
	{

		// The lose canvas is not reopened while the reward or store canvas is up, so it does not
		// pop back during the reward flow.
		if (!_rewardCanvas.active && !_loseCanvas.active && !_iapStore.active)
		{
			_loseCanvas.gameObject.SetActive(true);
			_loseCanvas.gameObject.GetComponent<Animator>().SetBool("playCanvas", true);
			_levelTextLose.text = _level.text;
			_loseScore.text = GameManager.Instance.Score.ToString();
			_loseTarget.text = _targetstar1.ToString();
			// Shown as "bricksNumber  / startBricks".
			_loseBricks.text = GameManager.Instance.bricksNumber.ToString() + "  / " + GameManager.Instance.startBricks.ToString();

			if (UnityAds.Instance != null)
			{
				if (!_watchRewarded)
				{
					_rewardButton.gameObject.SetActive(UnityAds.Instance.IsAdReady());
				}
			}

		}
	}

	void GameWin()
	{
		if (!_winCanvas.gameObject.active)
		{
			_winCanvas.gameObject.SetActive(true);
			_winCanvas.gameObject.GetComponent<Animator>().SetBool("playCanvas", true);
			StartCoroutine(ScoreRun(0.03f));
		}
	}

	IEnumerator ScoreRun(float time)
	{
		_winScore.text = "0";

		yield return new WaitForSeconds(0.5f);

		// The count-up step is 3% of the score, at least 1. For example, a score of 500 gives a
		// step of 15, or 34 ticks of 0.03 s each.
		int step = Mathf.Max(1, Mathf.FloorToInt(GameManager.Instance.Score * 0.03f));

		bool star1Sound = false;
		bool star2Sound = false;
		bool star3Sound = false;
		// Stars here use >=, while the HUD uses >, so a score exactly at a threshold lights that
		// star only on this screen.
		for (int i = 0; i <= GameManager.Instance.Score; i += step)
		{
			yield return new WaitForSeconds(time);
			_winScore.text = i.ToString();
			
			if(i >=_targetstar1 && !star1Sound)
			{
				star1Sound = true;
				_winStar1.gameObject.SetActive(true);
				if (SoundManager.Instance != null)
				{
					SoundManager.Instance.BrickSound();
				}
			}
			
			if(i >=_targetstar2 && !star2Sound)
			{
				star2Sound = true;
				_winStar2.gameObject.SetActive(true);
				if (SoundManager.Instance != null)
				{
					SoundManager.Instance.BrickSound();
				}
			}
			
			if(i >=_targetstar3&& !star3Sound)
			{
				star3Sound = true;
				_winStar3.gameObject.SetActive(true);
				if (SoundManager.Instance != null)
				{
					SoundManager.Instance.BrickSound();
				}
			}

		}
		// The loop can stop below the score when the step does not divide it, so the exact score
		// is written last.
		_winScore.text = GameManager.Instance.Score.ToString();

	}

	public void ShowPause()
	{

		// Integer RandomRange(0, 4) returns 0 to 3, so a video is requested about three times in
		// four.
		if (Random.RandomRange(0, 4) > 0)
		{
			if (AdManager.Instance != null)
			{
				AdManager.Instance.ShowVideo();
			}

		}


		
		// In the Start state pause does nothing; otherwise each press toggles between Pause and
		// Playing.
		if (GameManager.Instance.CurrentGameState != GameManager.GameState.Start)
		{

			if (!_pauseCanvas.gameObject.active)
			{

				if (SoundManager.Instance != null)
				{
					SoundManager.Instance.PlaySound();
				}

				_pauseCanvas.gameObject.SetActive(true);
				_pauseCanvas.gameObject.GetComponent<Animator>().SetBool("playCanvas", true);

				GameManager.Instance.CurrentGameState = GameManager.GameState.Pause;
			}
			else
			{
				_pauseCanvas.gameObject.SetActive(false);

				GameManager.Instance.CurrentGameState = GameManager.GameState.Playing;

				if (SoundManager.Instance != null)
				{
					SoundManager.Instance.PlaySound();
				}


			}
		}


	}

	public void ShowRewarded()
	{
		Debug.Log(" mormor Clicked Rewarded");
		_rewardButton.gameObject.SetActive(false);
		_loseCanvas.SetActive(false);
		_rewardCanvas.SetActive(true);
		// The ad outcome arrives later through UnityAds.Result, which AgainLevel reads.
		UnityAds.Instance.ShowVideo();
	}

	public void ContinueGame()
	{

		if (SoundManager.Instance != null)
		{
			SoundManager.Instance.PlaySound();
		}
		_pauseCanvas.gameObject.SetActive(false);
		GameManager.Instance.CurrentGameState = GameManager.GameState.Playing;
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
			SoundManager.Instance.SoundOn();
		}
	}



	public void AgainLevel()
	{
		if (_rewardCanvas.active)
		{
			_rewardCanvas.SetActive(false);
		}

		if (_loseCanvas.active)
		{
			_loseCanvas.SetActive(false);
		}
		// A finished ad with no reward used yet resets ball and paddle, raises LimitLevel to at
		// least 0 and adds 3 (for example, -1 becomes 3). Result is cleared so one ad grants only
		// once.
		if (UnityAds.Instance != null && UnityAds.Instance.Result && !_watchRewarded)
		{
			GameManager.Instance.ResetBallPaddle();
			if (LevelsManager.Instance.LimitLevel < 0)
			{
				LevelsManager.Instance.LimitLevel = 0;
			}
			LevelsManager.Instance.LimitLevel += 3;
			UnityAds.Instance.Result = false;

			_watchRewarded = true;
			return;
		}

		if (Random.RandomRange(0, 4) > 0)
		{
			if (AdManager.Instance != null)
			{
				AdManager.Instance.ShowVideo();
			}
		}

		if (SoundManager.Instance != null)
		{
			SoundManager.Instance.PlaySound();
		}
		// Any other case restarts the level by reloading the Game scene.
		Application.LoadLevel("Game");
	}


	public void NextLevel()
	{
		if (AdManager.Instance != null)
		{
			AdManager.Instance.ShowVideo();
		}

		if (SoundManager.Instance != null)
		{
			SoundManager.Instance.PlaySound();
		}

		Application.LoadLevel("Game");
	}

	public void GoMap()
	{
		if (SoundManager.Instance != null)
		{
			SoundManager.Instance.PlaySound();
		}

		Application.LoadLevel("Map");
	}
}
