/*
 * Plays the game through the host's commands under xUnit and checks the printed output, the
 * scene's objects and the prefs. Run swaps Console output for a fresh StringWriter on each call,
 * so its result holds only that call's lines.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test starts the game anew through the host, with no prefs, and plays the commands a user would type.
public class GameTests
{
	/// <summary>
	/// All objects are destroyed, kept managers included, so the next launch makes new ones. The
	/// static Instance still holds the old object, but a destroyed object compares equal to null,
	/// so the new Start takes over.
	/// </summary>
	public GameTests()
	{
		GameObject.Scene.ToList().ForEach(g => UnityEngine.Object.Destroy(g));
		PlayerPrefs.DeleteAll();
		// Input's static fields outlive a test, so the mouse and the axis are zeroed before
		// launch. The scene is empty at that point, so these frames call nothing.
		Run("mouse 0 0", "key 0");
		Program.Launch();
	}

	static string Run(params string[] commands)
	{
		var output = new StringWriter();
		Console.SetOut(output);
		commands.ToList().ForEach(Program.Run);
		return output.ToString();
	}

	/// <summary>
	/// Unlike Find, this sees inactive objects, such as hidden panels. First throws when no object
	/// has the name.
	/// </summary>
	static GameObject Named(string name) => GameObject.Scene.First(g => g.name == name);
	static string Text(string name) => Named(name).GetComponent<Text>().text;
	static float X(string name) => Named(name).transform.position.x;
	static GameManager.GameState State => GameManager.Instance.CurrentGameState;

	[Fact]
	public void MapStartOpensLevelOneAndShowsEachLevelByItsPref()
	{
		// Level 2's pref of 3 means two stars, so it shows star1 and star2 but not star3. Level 3
		// has no pref and is locked.
		Assert.Contains("banner hidden", Run("pref 2 3", "pref Gold 120", "load Map"));
		Assert.Equal(30, PlayerPrefs.GetInt("TargetLevel1"));
		Assert.Equal("unlock", Named("Level1").GetComponent<Image>().sprite.name);
		Assert.False(Named("Level1.star1").active);
		Assert.True(Named("Level2.star2").active && !Named("Level2.star3").active);
		Assert.Equal("lock", Named("Level3").GetComponent<Image>().sprite.name);
		Assert.False(Named("Level3").GetComponent<Button>().interactable);
		Assert.Equal("3", Text("Level3.number"));
		Assert.Equal("120", Text("Map_Manager.Gold"));
	}

	[Fact]
	public void MapPanelsOpenAndCloseWithTheClickSound()
	{
		// Clicking Level2 is expected to open the play panel with that level's number, its
		// TargetLevel2 pref as the target and its two stars, and to make it the current level.
		Assert.EndsWith("sound click\n", Run("pref 2 3", "pref TargetLevel2 40", "load Map", "button Map_Manager.OnClickLevels Level2"));
		Assert.True(Named("Map_Manager.playPanel").active);
		Assert.Equal(new[] { "2", "40" }, new[] { Text("Map_Manager.levelText"), Text("Map_Manager.targetScore") });
		Assert.True(Named("Map_Manager.star2").active && !Named("Map_Manager.star3").active);
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.Equal("sound click\n", Run("button Map_Manager.ClosePlay"));
		Assert.False(Named("Map_Manager.playPanel").active);
		Run("button Map_Manager.OnClickLevels Level1");
		Assert.False(Named("Map_Manager.star1").active || Named("Map_Manager.star2").active);
		Run("button Map_Manager.ShowClose_settings");
		Assert.True(Named("Map_Manager.settings").active);
		Run("button Map_Manager.ShowClose_settings");
		Assert.False(Named("Map_Manager.settings").active);
		Assert.Equal("url https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier + "\n", Run("button Map_Manager.RateUs"));
	}

	[Fact]
	public void MapScrollsByTheDragWithinItsEndsAndComesBackWhereGoToGameLeftIt()
	{
		Run("load Map", "touch Began 240 400", "touch Moved 240 1000", "touch Ended 240 1000", "touch Began 240 400", "touch Moved 240 350", "touch Ended 240 350");
		Assert.Equal(5, Camera.main.transform.position.y, 3);
		// Drags are measured in screen pixels, 100 to a unit on the stub camera. The expected 10
		// matches the endMap that Build sets.
		Run("touch Began 240 400", "touch Moved 240 0");
		Assert.Equal(10, Camera.main.transform.position.y, 3);
		Assert.Contains("scene Game", Run("button Map_Manager.GoToGame"));
		Assert.Contains("scene Map", Run("button UiManager.GoMap"));
		Assert.Equal(10, Camera.main.transform.position.y, 3);
		Assert.Contains("scene Start", Run("button Map_Manager.GoToStart"));
	}

	[Fact]
	public void SoundOffHoldsAcrossScenesUntilSoundOn()
	{
		Run("load Map", "button Map_Manager.SoundOff");
		// The mute lasts because the SoundManager is kept across loads, so this run is expected to
		// print no sound, the brick hit included.
		Assert.DoesNotContain("sound", Run("button Map_Manager.OnClickLevels Level1", "button Map_Manager.GoToGame", "press", "hit Ball Brick"));
		Assert.Equal("sound brick\n", Run("button UiManager.SoundOn", "hit Ball Brick"));
		Assert.Equal("", Run("button UiManager.SoundOff", "hit Ball Brick"));
	}

	[Fact]
	public void LevelStartsFromCurrentLevelAndThePaddleFollowsInputBetweenTheBlocks()
	{
		// Screen x 400 maps to (400 - 240) / 100 = 1.6 world units. Both the paddle and the ball
		// are expected there, since the ball rides the paddle before launch.
		Assert.Contains("banner shown", Run("pref CurrentLevel 2", "load Game", "mouse 400 100"));
		Assert.Equal(11, GameObject.Scene.Count(g => g.name == "Brick"));
		Assert.Equal(new[] { "2", "12", "40" }, new[] { Text("UiManager.level"), Text("UiManager.limit"), Text("UiManager.target") });
		Assert.Equal(90, Named("UiManager.sliderBar").GetComponent<Slider>().maxValue);
		Assert.Equal(new[] { 1.6f, 1.6f }, new[] { X("Paddle"), X("Ball") });
		Run("mouse 240 100", "key 1");
		Assert.Equal(0.125f, X("Paddle"), 3);
		// A touch at x 100 gives (100 - 240) / 100 = -1.4.
		Run("key 0", "touch Moved 100 100");
		Assert.Equal(-1.4f, X("Paddle"), 3);
		Assert.Equal(GameManager.GameState.Start, State);
		float angle = Named("Gear").transform.eulerAngles.z;
		// press runs one frame, which holds both the launch and a gear turn of 90 × 1/60 = 1.5
		// degrees.
		Run("press");
		Assert.Equal(GameManager.GameState.Playing, State);
		Assert.Equal(1.5f, Named("Gear").transform.eulerAngles.z - angle, 3);
	}

	[Fact]
	public void BricksScoreAndTheLastOneWinsWithStarsSavedAndTheNextLevelOpened()
	{
		// One paddle hit is expected to lower the limit from 10 to 9.
		Run("load Game", "press", "hit Ball Paddle");
		Assert.Equal("9", Text("UiManager.limit"));
		Assert.Equal("sound brick\n", Run("hit Ball Brick"));
		Run("hit Ball Brick", "hit Ball Brick", "hit Ball Brick");
		Assert.Equal(new[] { "40", "50" }, new[] { Text("UiManager.score"), Text("UiManager.target") });
		Assert.Equal(40, Named("UiManager.sliderBar").GetComponent<Slider>().value);
		Assert.True(Named("UiManager.star1").active);
		// The 150 frames advance the stub's clock by 2.5 seconds before the win panel is checked.
		string output = Run("hit Ball Brick", "hit Ball Brick", "hit Ball Brick", "hit Ball Brick", "frames 150");
		Assert.Equal("80", Text("UiManager.winScore"));
		Assert.True(Named("UiManager.winCanvas").active && Named("UiManager.winStar3").active);
		Assert.Equal(7, output.Split("sound brick").Length - 1);
		// Eight bricks at 10 points make 80. By SaveLevel, meeting all three targets gives level 1
		// a pref of 1 + 3 = 4, level 2 opens at 1, and CurrentLevel becomes 2.
		Assert.Equal(new[] { 4, 1, 2 }, new[] { PlayerPrefs.GetInt("1"), PlayerPrefs.GetInt("2"), PlayerPrefs.GetInt("CurrentLevel") });
		Assert.StartsWith("ad video\nsound click\nscene Game", Run("button UiManager.NextLevel"));
		Assert.Equal("2", Text("UiManager.level"));
	}

	[Fact]
	public void AfterTheLastLevelTheLastIsPlayedAgain()
	{
		// Clearing level 3 sets CurrentLevel to 4, and LevelsManager clamps it back to 3 when
		// NextLevel reloads the game.
		Run(new[] { "pref CurrentLevel 3", "load Game", "press" }.Concat(Enumerable.Repeat("hit Ball Brick", 12)).Append("button UiManager.NextLevel").ToArray());
		Assert.Equal("3", Text("UiManager.level"));
	}

	[Fact]
	public void LosingShowsTheLosePanelAndARewardedAdContinuesOncePerLevel()
	{
		// Moving the ball to y -5, below the paddle at y -3, loses in the frame that the move
		// command runs.
		Run("load Game", "press", "hit Ball Brick", "move Ball 0 -5");
		Assert.True(Named("UiManager.loseCanvas").active && Named("UiManager.rewardButton").active);
		Assert.Equal(new[] { "1", "10", "30", "7  / 8" }, new[] { Text("UiManager.levelTextLose"), Text("UiManager.loseScore"), Text("UiManager.loseTarget"), Text("UiManager.loseBricks") });
		Assert.Contains("ad rewardedVideo", Run("button UiManager.ShowRewarded"));
		Assert.True(!Named("UiManager.loseCanvas").active && Named("UiManager.rewardCanvas").active);
		Run("button UiManager.AgainLevel");
		Assert.Equal(GameManager.GameState.Start, State);
		Assert.Equal("13", Text("UiManager.limit"));
		Run("press", "move Ball 0 -5");
		Assert.True(Named("UiManager.loseCanvas").active && !Named("UiManager.rewardButton").active);
	}

	[Fact]
	public void UsingUpTheLimitLosesAndASkippedRewardRestartsTheLevel()
	{
		// Eleven paddle hits take a limit of 10 to -1, which GameManager treats as a loss.
		Run(new[] { "load Game", "press" }.Concat(Enumerable.Repeat("hit Ball Paddle", 11)).ToArray());
		Assert.Equal(GameManager.GameState.Lose, State);
		// After a skipped ad, AgainLevel is expected to load the level afresh, with its limit back
		// at 10.
		Assert.Contains("scene Game", Run("ad Skipped", "button UiManager.ShowRewarded", "button UiManager.AgainLevel"));
		Assert.Equal("10", Text("UiManager.limit"));
	}

	[Fact]
	public void PauseHoldsThePaddleUntilResumedAndDoesNothingBeforeTheLaunch()
	{
		// Pausing before the launch is expected to do nothing. After press, pause holds the paddle
		// while the mouse moves, and resuming lets the paddle move to 1.6.
		Run("load Game", "button UiManager.ShowPause");
		Assert.False(Named("UiManager.pauseCanvas").active);
		Run("press", "button UiManager.ShowPause", "mouse 400 100");
		Assert.True(Named("UiManager.pauseCanvas").active);
		Assert.Equal(-2, X("Paddle"));
		Run("button UiManager.ShowPause");
		Assert.Equal(1.6f, X("Paddle"), 3);
		Run("button UiManager.ShowPause", "button UiManager.ContinueGame");
		Assert.Equal(GameManager.GameState.Playing, State);
		Assert.False(Named("UiManager.pauseCanvas").active);
	}
}
