/*
 * Loads the level table and stores each level's first target as a TargetLevel pref. It then picks
 * the level from CurrentLevel, places that level's bricks and adds them to GameManager's count
 * before setting isReady. It reads GameManager.Instance in Start, which relies on every Awake
 * running before any Start.
 */
using UnityEngine;

public class LevelsManager : MonoBehaviour
{
	[SerializeField]
	private GameObject _brickPrefab;

	public bool isReady;
	public int LevelNumber;
	public int LimitLevel;
	public int TargetStar1;
	public int TargetStar2;
	public int TargetStar3;

	public static LevelsManager Instance
	{
		get;
		set;
	}

	void Awake()
	{
		LevelsManager.Instance = this;
	}

	// Levels.txt: a line a level, "limit target1 target2 target3" and then the brick rows (1 is a brick).
	void Start()
	{
		string[] levels = Resources.Load<TextAsset>("Levels").text.Trim().Split('\n');
		for (int i = 0; i < levels.Length; i++)
		{
			PlayerPrefs.SetInt("TargetLevel" + (i + 1), int.Parse(levels[i].Split(' ')[1]));
		}
		// An unset CurrentLevel (0) plays level 1, and a value past the last level plays the last
		// level again.
		LevelNumber = Mathf.Clamp(PlayerPrefs.GetInt("CurrentLevel"), 1, levels.Length);
		string[] level = levels[LevelNumber - 1].Trim().Split(' ');
		LimitLevel = int.Parse(level[0]);
		TargetStar1 = int.Parse(level[1]);
		TargetStar2 = int.Parse(level[2]);
		TargetStar3 = int.Parse(level[3]);
		for (int row = 4; row < level.Length; row++)
		{
			for (int column = 0; column < level[row].Length; column++)
			{
				if (level[row][column] == '1')
				{
					GameObject brick = Instantiate(_brickPrefab);
					// A five-character row is centred on x = 0, with columns at -2 to 2. The first
					// brick row (index 4) sits at y = 4 - 2 = 2, and each later row is 0.5 lower.
					brick.transform.position = new Vector3(column - (level[row].Length - 1) / 2f, 4 - row * 0.5f, 0);
					GameManager.Instance.startBricks++;
				}
			}
		}
		GameManager.Instance.bricksNumber = GameManager.Instance.startBricks;
		isReady = true;
	}
}
