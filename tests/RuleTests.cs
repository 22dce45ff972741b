/*
 * Checks the rules behind the screens: how coins turn into stars, that saved stars only rise, the
 * last level, locked levels, each level's time, targets and theme, Escape during play, and the
 * video callback.
 */
using UnityEngine;
using Xunit;

public class RuleTests : Play {
	[Theory]
	[InlineData(29, 0)]
	[InlineData(30, 1)]
	[InlineData(40, 2)]
	[InlineData(55, 3)]
	public void StarsFollowTheTargets(int coins, int stars) {
		Start(1);
		Collect(coins);
		RunOut();
		// Any star opens level 2 with 0 stars, and none leaves it locked at -1.
		Assert.Equal(new[] { stars, stars > 0 ? 0 : -1 }, SaveManager.LoadLevelStars()[0..2]);
		Assert.Equal(new[] { stars > 0 ? 1f : 0f, stars > 1 ? 1f : 0f, stars > 2 ? 1f : 0f }, StarAlphas());
		// The failed label and the buttons without next show only on no stars, and continue is
		// offered below three stars.
		Assert.Equal(new[] { stars == 0, stars == 0, stars > 0, stars < 3 }, new[] { Game.label_failed.activeSelf, Game.navButtons.activeSelf, Game.navButtonsWithNext.activeSelf, Game.continueButton.activeSelf });
	}

	[Fact]
	public void SavedStarsAreNeverLowered() {
		SaveManager.SaveLevelStars(0, 3);
		Menu();
		Start(1);
		Collect(30);
		RunOut();
		Assert.Equal(3, SaveManager.LoadLevelStars()[0]);
	}

	[Fact]
	public void TheLastLevelUnlocksNothing() {
		Open(18);
		Start(18);
		Collect(50);
		RunOut();
		// 50 coins earn one star on level 18, and there is no further level to open.
		Assert.Equal(1, SaveManager.LoadLevelStars()[17]);
		Assert.True(Game.navButtonsWithNext.activeSelf);
	}

	[Fact]
	public void ALockedLevelIsNotOpened() {
		Pick(2);
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(4, "TIME: 55 sec.", "60", 3)]
	[InlineData(5, "TIME: 50 sec.", "60", 0)]
	[InlineData(18, "TIME: 30 sec.", "90", 1)]
	public void LevelsTakeTheirTimeTargetsAndTheme(int level, string time, string target, int theme) {
		Open(level);
		Pick(level);
		Frames(2);
		Assert.Equal(new[] { "LEVEL " + level, time, target }, new[] { Game.label_level_no.text, Game.label_level_time.text, Game.label_target_star3.text });
		// The theme picks the car's spawn point by index.
		Assert.Equal(Game.carSpawnPoints[theme].transform.position, GameObject.FindGameObjectWithTag("Player").transform.position);
		Assert.Equal(theme == 3, GameObject.Find("Far") != null);
		Assert.Equal(theme != 3, Game.sunLight.gameObject.activeSelf);
	}

	[Fact]
	public void EscapeWhilePlayingPausesInstead() {
		Start(1);
		Escape();
		Assert.True(Game.pauseMenu.activeSelf);
		Assert.Equal("game", Application.loadedLevelName);
	}

	[Fact]
	public void OnlyAVideoWatchedToTheEndContinues() {
		Start(1);
		RunOut();
		// A video not watched to the end leaves the game over.
		AdColony.OnVideoFinished(false);
		Assert.Equal(GameController.GameState.GAME_OVER, GameController.gameState);
		Assert.True(Game.gameOverMenu.activeSelf);
		AdColony.OnVideoFinished(true);
		Assert.Equal(GameController.GameState.PLAYING, GameController.gameState);
	}
}
