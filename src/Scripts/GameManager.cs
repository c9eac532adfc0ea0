/*
 * Drives one level's state. Before launch the ball is held above the paddle until a mouse press
 * sends it upward. While playing, an empty board wins and saves progress, and a paddle-hit limit
 * below zero or a ball under the paddle loses. Brick and LevelsManager change Score, bricksNumber
 * and LimitLevel through the shared Instance, and ResetBallPaddle returns to the launch state.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public enum GameState
	{
		Start,
		Playing,
		Pause,
		Won,
		Lose
	}

	[SerializeField]
	private GameObject _ball;

	[SerializeField]
	private GameObject _paddle;

	public GameState CurrentGameState;
	public int Score;
	public int bricksNumber;
	public int startBricks;
	private Vector3 _paddleStart;

	public static GameManager Instance
	{
		get;
		set;
	}

	void Awake()
	{
		GameManager.Instance = this;
	}

	void Start()
	{
		_paddleStart = _paddle.transform.position;
	}

	void Update()
	{
		if (CurrentGameState == GameState.Start)
		{
			_ball.transform.position = _paddle.transform.position + new Vector3(0, 0.3f, 0);
			if (Input.GetMouseButtonDown(0))
			{
				_ball.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 5);
				CurrentGameState = GameState.Playing;
			}
		}
		else if (CurrentGameState == GameState.Playing)
		{
			// The win is checked first, so clearing the last brick wins even if the ball is
			// already below the paddle. The state change means SaveLevel runs only once.
			if (bricksNumber <= 0)
			{
				CurrentGameState = GameState.Won;
				SaveLevel();
			}
			else if (LevelsManager.Instance.LimitLevel < 0 || _ball.transform.position.y < _paddle.transform.position.y)
			{
				CurrentGameState = GameState.Lose;
			}
		}
	}

	// The level's pref is 1 + its stars, never lowered; the next level opens and is the one to play.
	void SaveLevel()
	{
		string level = LevelsManager.Instance.LevelNumber.ToString();
		string next = (LevelsManager.Instance.LevelNumber + 1).ToString();
		// Worked example: with targets 30, 40 and 50, a score of 45 gives 1 + 2 = 3. A pref of 0
		// means locked, so 1 marks an open level with no stars.
		int stars = 1;
		foreach (int target in new[] { LevelsManager.Instance.TargetStar1, LevelsManager.Instance.TargetStar2, LevelsManager.Instance.TargetStar3 })
		{
			if (Score >= target)
			{
				stars++;
			}
		}
		PlayerPrefs.SetInt(level, Mathf.Max(stars, PlayerPrefs.GetInt(level)));
		PlayerPrefs.SetInt(next, Mathf.Max(1, PlayerPrefs.GetInt(next)));
		PlayerPrefs.SetInt("CurrentLevel", LevelsManager.Instance.LevelNumber + 1);
	}

	public void PaddleCollider(GameObject other)
	{
		if (other == _ball)
		{
			LevelsManager.Instance.LimitLevel--;
		}
	}

	public void ResetBallPaddle()
	{
		_paddle.transform.position = _paddleStart;
		_ball.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
		CurrentGameState = GameState.Start;
	}
}
