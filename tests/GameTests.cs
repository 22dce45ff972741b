/*
 * Plays level 1 through the menu, loader and game scenes as a player would. After each step it
 * checks the screens' labels, the saved stars and prefs, the time scale and the printed sounds.
 * Each test starts from the menu with nothing saved, and frames last 0.02 s except in RunOut,
 * which uses 0.5 s frames.
 */
using UnityEngine;
using Xunit;

public class GameTests : Play {
	[Fact]
	public void LevelSelectOpensLevelOneAndShowsSavedStars() {
		// Index 1 is level 2. Nothing is saved for level 1, yet after the menu loads its entry
		// reads 0, meaning unlocked with no stars.
		SaveManager.SaveLevelStars(1, 2);
		Menu();
		Assert.Equal(0, SaveManager.LoadLevelStars()[0]);
		Assert.Equal(new[] { "star_empty", "star_empty", "star_empty" }, Stars(1));
		Assert.Equal(new[] { "star_full", "star_full", "star_empty" }, Stars(2));
		// Level 3 has nothing saved, so it reads -1 and shows as locked.
		Transform locked = GameObject.Find("Level_3").transform;
		Assert.True(locked.Find("sprite_lock").gameObject.activeSelf);
		Assert.False(locked.Find("label_level_no").gameObject.activeSelf || locked.Find("star1").gameObject.activeSelf);
	}

	[Fact]
	public void PickingAnOpenLevelLoadsTheLoader() {
		Pick(1);
		Assert.Equal(1, Globals.selectedLevel);
		Assert.Equal("loader", Application.loadedLevelName);
	}

	[Fact]
	public void LoaderLoadsTheGame() {
		Pick(1);
		// The loader's request for the game is held until the frame ends, and the game loads then.
		Frames(1);
		Assert.Equal("game", Application.loadedLevelName);
	}

	[Fact]
	public void GameSetsUpTheLevelAndWaitsOnTheQuestScreen() {
		Pick(1);
		Frames(2);
		Assert.Equal(new Vector3(500f, 0f, 0f), GameObject.FindGameObjectWithTag("Player").transform.position);
		Assert.Equal(new[] { "LEVEL 1", "TIME: 60 sec.", "30", "40", "55", "0/55" }, new[] { Game.label_level_no.text, Game.label_level_time.text, Game.label_target_star1.text, Game.label_target_star2.text, Game.label_target_star3.text, Game.labelCoins.text });
		Assert.Equal(new Color(0.164f, 0.64f, 0.58f), RenderSettings.fogColor);
		Assert.Equal(new Vector3(0f, 0f, 50f), GameObject.Find("coin").transform.position);
		// Time stands still while the quest screen waits.
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void QuestScreenOkStartsPlay() {
		Start(1);
		Assert.True(Game.hud.activeSelf && !Game.questScreen.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(GameController.GameState.PLAYING, GameController.gameState);
	}

	[Fact]
	public void CollectingACoinCountsAndScoresIt() {
		Start(1);
		GameObject coin = GameObject.Find("coin");
		Trigger(coin);
		Assert.Equal(new[] { "1/55", "10" }, new[] { Game.labelCoins.text, Game.labelScore.text });
		// The collected coin has left the scene, so Find returns another one.
		Assert.NotSame(coin, GameObject.Find("coin"));
		Assert.Contains("sound: coin", output.ToString());
	}

	[Fact]
	public void CollectingAGemAddsFiveAndFloatsTheLabel() {
		Start(1);
		GameObject gem = GameObject.FindGameObjectWithTag("gem");
		Trigger(gem);
		// A gem counts as five coins.
		Assert.Equal("5/55", Game.labelCoins.text);
		Assert.NotSame(gem, GameObject.FindGameObjectWithTag("gem"));
		Assert.Contains("sound: gem", output.ToString());
		// After one second the label is still rising and fading, and after three seconds it is
		// hidden.
		Frames(50);
		Assert.InRange(Game.labelGemPlus5.transform.localPosition.y, 0f, 49f);
		Assert.InRange(Game.labelGemPlus5.alpha, 0.1f, 0.9f);
		Frames(100);
		Assert.False(Game.labelGemPlus5.gameObject.activeSelf);
	}

	[Fact]
	public void TimeRunsOutIntoGameOverWithStars() {
		Start(1);
		Collect(40);
		Frames(50);
		// 50 frames of 0.02 s take one second off the 60.
		Assert.Equal("59.0", Game.labelTimeLeft.text);
		RunOut();
		Assert.True(Game.gameOverMenu.activeSelf);
		Assert.Equal(new[] { "40", "400" }, new[] { Game.labelTotalCoins.text, Game.labelFinalScore.text });
		Assert.Equal(new[] { 40, 400 }, new[] { PlayerPrefs.GetInt("money"), PlayerPrefs.GetInt("bestScore") });
		// 40 coins meet the 30 and 40 targets, so level 1 gets two stars, level 2 opens with 0 and
		// level 3 stays locked.
		Assert.Equal(new[] { 2, 0, -1 }, SaveManager.LoadLevelStars()[0..3]);
		Assert.Equal(new[] { 1f, 1f, 0f }, StarAlphas());
		Assert.Contains("sound: trink, pitch 0.9", output.ToString());
		Assert.Contains("sound: trink, pitch 1\n", output.ToString());
	}

	[Fact]
	public void PauseAndResume() {
		Start(1);
		Tap("pausePressed");
		Assert.True(Game.pauseMenu.activeSelf);
		// Pause slows time to a tiny scale rather than stopping it at 0.
		Assert.Equal(0.000001f, Time.timeScale);
		Tap("resumePressed");
		Assert.False(Game.pauseMenu.activeSelf);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void EscapeOnTheQuestScreenGoesBackToTheMenu() {
		Pick(1);
		Frames(2);
		Escape();
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void GameOverButtonsRestartNextLevelAndMenu() {
		Start(1);
		Collect(30);
		RunOut();
		Tap("restartPressed");
		Frames(2);
		Assert.Equal("LEVEL 1", Game.label_level_no.text);
		// The 30 coins earned a star, which opened level 2.
		Tap("nextLevelPressed");
		Frames(2);
		Assert.Equal("LEVEL 2", Game.label_level_no.text);
		Tap("menuPressed");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void ContinueAfterAWatchedVideoPlaysOnWithTwentySeconds() {
		Start(1);
		RunOut();
		// The ad classes report a video watched to the end, so continue resumes play and clears
		// the stars.
		Tap("continuePressed");
		Assert.Equal(GameController.GameState.PLAYING, GameController.gameState);
		Assert.False(Game.gameOverMenu.activeSelf || Game.continueButton.activeSelf);
		Assert.Equal(new[] { 0f, 0f, 0f }, StarAlphas());
		Frames(1);
		Assert.Equal("20.0", Game.labelTimeLeft.text);
	}
}
