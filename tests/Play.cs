using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scenes as the example does, each test from a fresh state: nothing saved, the menu just loaded.
public abstract class Play {
	protected readonly StringWriter output = new StringWriter();

	/// <summary>
	/// Engine, game and save state are static and outlive a test, so each test resets saves and
	/// best score and reloads the menu.
	/// </summary>
	protected Play() {
		// Printed lines, such as sounds, are captured for the asserts.
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
		Globals.bestScore = 0;
		Scenes.Register();
		Menu();
	}

	protected static GameController Game => GameObject.Find("GameController").GetComponent<GameController>();

	protected static void Menu() {
		Application.LoadLevel("menu");
		Frames(1);
	}

	protected static void Open(int level) {
		// Saving 0 stars at the level's 0-based slot opens it; the menu is then reloaded.
		SaveManager.SaveLevelStars(level - 1, 0);
		Menu();
	}

	protected static void Frames(int count) {
		for (int i = 0; i < count; i++) Engine.RunFrame();
	}

	protected static void Pick(int level) {
		GameObject.Find("LevelManager").SendMessage("SelectLevel", GameObject.Find("Level_" + level));
	}

	protected static void Tap(string button) { Game.gameObject.SendMessage(button); }

	protected static void Escape() {
		Engine.Press(KeyCode.Escape);
		Frames(1);
	}

	// picks the level, lets the loader load the game and taps OK on the quest screen
	protected static void Start(int level) {
		Pick(level);
		Frames(2);
		Tap("questScreenOkPressed");
	}

	// the car drives through coins, and physics sends their triggers
	protected static void Collect(int coins) {
		for (int i = 0; i < coins; i++) Trigger(new GameObject("coin").AddComponent<Collider>().gameObject);
	}

	protected static void Trigger(GameObject coin) {
		GameObject.FindGameObjectWithTag("Player").SendMessage("OnTriggerEnter", coin.GetComponent<Collider>());
	}

	// the time runs out, then the stars play in
	protected static void RunOut() {
		while (GameController.gameState == GameController.GameState.PLAYING) Engine.RunFrame(0.5f);
		// 3 seconds at 0.02 s a frame.
		Frames(150);
	}

	protected static float[] StarAlphas() => new[] { Game.star1.alpha, Game.star2.alpha, Game.star3.alpha };

	protected static string[] Stars(int level) => Enumerable.Range(1, 3).Select(i => GameObject.Find("Level_" + level).transform.Find("star" + i).GetComponent<UISprite>().spriteName).ToArray();
}
