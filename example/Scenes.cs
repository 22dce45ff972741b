// The game's three scenes, built in code as the objects that the scripts look up, named as they look them up,
// with their fields set as the scenes set them. Prefabs, sounds and art are blank placeholders.
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes {
	/// <summary>
	/// Engine.Load clears the scene and then calls the builder stored under the scene's name, so
	/// each load builds fresh objects.
	/// </summary>
	public static void Register() {
		Engine.scenes["menu"] = Menu;
		// The loader scene is only the GameLoader object.
		Engine.scenes["loader"] = () => new GameObject("GameLoader").AddComponent<GameLoader>();
		Engine.scenes["game"] = Game;
	}

	/// <summary>
	/// The constructor puts the object at the root, and setting parent moves it under the parent.
	/// An inactive child is skipped by Find and by the frame loop until it is activated.
	/// </summary>
	private static GameObject Child(Transform parent, string name, bool active = true) {
		GameObject child = new GameObject(name);
		child.transform.parent = parent;
		child.SetActive(active);
		return child;
	}

	private static T Add<T>(Transform parent, string name, bool active = true) where T : Component, new() {
		return Child(parent, name, active).AddComponent<T>();
	}

	private static void Menu() {
		GameObject levelsPanel = new GameObject("levels_panel");
		new GameObject("LevelManager").AddComponent<LevelManager>().levelsPanel = levelsPanel;
		// There are 18 levels, as many as the saved star array holds.
		for(int i=1;i<=18;i++){
			Transform level = Add<LevelUnit>(levelsPanel.transform, "Level_" + i).transform;
			Child(level, "sprite_lock");
			Add<UILabel>(level, "label_level_no").text = "" + i;
			for(int star=1;star<=3;star++) Add<UISprite>(level, "star" + star);
		}
	}

	private static void Game() {
		RenderSettings.fog = true;
		GameController game = new GameObject("GameController").AddComponent<GameController>();

		// each label is named as its field
		Transform ui = new GameObject("UI").transform;
		// GetFields returns only public fields, so only the public UILabel fields of
		// GameController are filled.
		foreach (FieldInfo label in typeof(GameController).GetFields().Where(f => f.FieldType == typeof(UILabel))) label.SetValue(game, Add<UILabel>(ui, label.Name));
		game.labelGemPlus5.text = "+5";
		// The label stays hidden until a gem is collected, and the gem test expects it hidden
		// again after its float.
		game.labelGemPlus5.gameObject.SetActive(false);
		game.questScreen = Child(ui, "quest_screen");
		game.hud = Child(ui, "hud", false);
		game.pauseMenu = Child(ui, "pause_menu", false);
		Transform gameOverMenu = (game.gameOverMenu = Child(ui, "game_over_menu", false)).transform;
		game.label_failed = Child(gameOverMenu, "label_failed", false);
		game.continueButton = Child(gameOverMenu, "continue_button", false);
		game.navButtons = Child(gameOverMenu, "nav_buttons", false);
		game.navButtonsWithNext = Child(gameOverMenu, "nav_buttons_with_next", false);
		game.panel_stars = Child(gameOverMenu, "panel_stars");
		// The stars start transparent and enlarged. After game over, the tests read the alpha of
		// each star earned as 1.
		UISprite[] stars = { Add<UISprite>(game.panel_stars.transform, "star1"), Add<UISprite>(game.panel_stars.transform, "star2"), Add<UISprite>(game.panel_stars.transform, "star3") };
		foreach (UISprite star in stars) {
			star.alpha = 0f;
			star.transform.localScale = new Vector3(3.5f, 3.5f, 3.5f);
		}
		(game.star1, game.star2, game.star3) = (stars[0], stars[1], stars[2]);

		game.sunLight = new GameObject("Sun").AddComponent<Light>();
		// The tests expect this object to remain only on levels of theme 3.
		new GameObject("Far");
		GameObject sound = new GameObject("SoundManager");
		sound.AddComponent<AudioSource>();
		SoundManager soundManager = sound.AddComponent<SoundManager>();
		soundManager.coin = new AudioClip { name = "coin" };
		soundManager.gem = new AudioClip { name = "gem" };
		soundManager.trink = new AudioClip { name = "trink" };

		// The car is detached from the scene so that it serves as an asset, and Resources.Load
		// finds it under the path set below.
		GameObject car = Engine.Prefab(new GameObject("car1") { tag = "Player" });
		car.AddComponent<RCCCarControllerV2>();
		car.AddComponent<CoinCollector>();
		Resources.assets["cars/car1"] = car;
		Transform carSpawnPoints = new GameObject("CAR_SPAWN_POINTS").transform;
		game.carSpawnPoints = new CarSpawnPoint[4];
		for(int i=0;i<4;i++){
			game.carSpawnPoints[i] = Add<CarSpawnPoint>(carSpawnPoints, "car_spawn_point_" + (i + 1));
			// The spawn points sit at x = 500, 1000, 1500 and 2000, with rotations 0, 90, 180 and
			// 270. Level 1 expects its car at the first one.
			game.carSpawnPoints[i].transform.position = new Vector3(500f * (i + 1), 0f, 0f);
			game.carSpawnPoints[i].rotation = 90f * i;
		}

		GameObject coins = Engine.Prefab(new GameObject("coin_group"));
		for(int i=0;i<5;i++){
			// The group holds five coins 5 apart along z, from 0 to 20, relative to wherever the
			// group is placed.
			Add<Collider>(coins.transform, "coin").transform.localPosition = new Vector3(0f, 0f, 5f * i);
		}
		GameObject gem = Engine.Prefab(new GameObject("gem") { tag = "gem" });
		gem.AddComponent<Collider>();
		Transform coinSpawnPoints = new GameObject("COIN_SPAWN_POINTS").transform;
		Transform gemSpawnPoints = new GameObject("GEM_SPAWN_POINTS").transform;
		for(int i=0;i<4;i++){
			CoinSpawnPoint coinSpawnPoint = Add<CoinSpawnPoint>(coinSpawnPoints, "coin_spawn_point");
			coinSpawnPoint.groupPrefab = coins.transform;
			// The coin spawn points sit at z = 50, 100, 150 and 200, and the tests expect the
			// first coin at (0, 0, 50).
			coinSpawnPoint.transform.position = new Vector3(0f, 0f, 50f * (i + 1));
			// Only the first two coin points also get a gem point, at z = 100 and 200.
			if(i>=2) continue;
			GemSpawnPoint gemSpawnPoint = Add<GemSpawnPoint>(gemSpawnPoints, "gem_spawn_point");
			gemSpawnPoint.gemPrefab = gem.transform;
			gemSpawnPoint.transform.position = new Vector3(10f, 1f, 100f * (i + 1));
		}
	}
}
