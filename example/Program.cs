// The host: does the engine's part for the game (loads its scenes, runs its frames, delivers keys, triggers and
// button messages) and plays it through as a player would, printing what the screens show.
using System;
using System.Linq;
using UnityEngine;

// Scenes must be registered before the first load, since Engine.Load looks up each builder by the
// scene's name.
Scenes.Register();
Application.LoadLevel("menu");
// Loading the menu wakes its behaviours, and one frame also runs their Start before the menu is
// printed.
Engine.RunFrame();
ShowMenu();

Console.WriteLine("> tap Level_1");
// SelectLevel receives the tapped level's object as its argument, as a button message would pass
// it.
GameObject.Find("LevelManager").SendMessage("SelectLevel", GameObject.Find("Level_1"));
// The pick loads the loader at once. In the first frame the loader asks for the game, which loads
// once that frame ends, and the second frame runs the game's Start.
Frames(2);
// Each load rebuilds the scene, so the controller must be looked up after it.
GameController game = GameObject.Find("GameController").GetComponent<GameController>();
Console.WriteLine($"quest screen: {game.label_level_no.text}, {game.label_level_time.text}, stars at {game.label_target_star1.text}/{game.label_target_star2.text}/{game.label_target_star3.text} coins");
GameObject car = GameObject.FindGameObjectWithTag("Player");
Console.WriteLine($"car at {car.transform.position}; time scale {Time.timeScale}");
foreach (string spawnPoints in new[] { "CAR_SPAWN_POINTS", "COIN_SPAWN_POINTS", "GEM_SPAWN_POINTS" }) {
	// Every behaviour under the three spawn-point roots gets OnDrawGizmos, and any that draw print
	// their sphere through Gizmos.DrawSphere.
	foreach (MonoBehaviour spawnPoint in GameObject.Find(spawnPoints).GetComponentsInChildren<MonoBehaviour>()) spawnPoint.gameObject.SendMessage("OnDrawGizmos");
}

Console.WriteLine("> tap OK");
game.gameObject.SendMessage("questScreenOkPressed");
// Collected pickups leave the scene, so Find moves on to the next one. Coins go first, then gems,
// and the loop ends when neither is left.
for (GameObject pickup = GameObject.Find("coin"); pickup != null; pickup = GameObject.Find("coin") ?? GameObject.FindGameObjectWithTag("gem")) {
	car.SendMessage("OnTriggerEnter", pickup.GetComponent<Collider>());
	// 50 frames of 0.02 s make one second, enough time for the gem's floating label to move and
	// fade.
	Frames(50);
	Console.WriteLine($"{pickup.name} collected: coins {game.labelCoins.text}, score {game.labelScore.text}, time {game.labelTimeLeft.text}" + (pickup.tag == "gem" ? $", \"+5\" floating at {game.labelGemPlus5.transform.localPosition}, alpha {game.labelGemPlus5.alpha:f2}" : ""));
}
while (GameController.gameState == GameController.GameState.PLAYING) {
	// 500 frames are 10 seconds of game time at time scale 1.
	Frames(500);
	Console.WriteLine($"time left: {game.labelTimeLeft.text}");
}
Console.WriteLine($"game over: total coins {game.labelTotalCoins.text}, score {game.labelFinalScore.text}");
// 150 frames give the stars three seconds to play in.
Frames(150);
Console.WriteLine($"stars (alpha): {game.star1.alpha}, {game.star2.alpha}, {game.star3.alpha}; failed: {game.label_failed.activeSelf}; buttons: next {game.navButtonsWithNext.activeSelf}, continue {game.continueButton.activeSelf}");

Console.WriteLine("> tap next level");
game.gameObject.SendMessage("nextLevelPressed");
Frames(2);
game = GameObject.Find("GameController").GetComponent<GameController>();
Console.WriteLine($"quest screen: {game.label_level_no.text}, {game.label_level_time.text}");
Console.WriteLine("> Escape");
Engine.Press(KeyCode.Escape);
Frames(2);
ShowMenu();

static void Frames(int count) {
	for (int i = 0; i < count; i++) Engine.RunFrame();
}

// A level whose sprite_lock is active prints as locked; otherwise its number and star sprite names
// are printed.
static void ShowMenu() {
	Console.WriteLine($"scene {Application.loadedLevelName}:");
	foreach (Transform level in GameObject.Find("levels_panel").GetComponentsInChildren<LevelUnit>().Select(l => l.transform)) {
		string stars = string.Join(" ", new[] { "star1", "star2", "star3" }.Select(s => level.Find(s).GetComponent<UISprite>().spriteName));
		Console.WriteLine($"  {level.gameObject.name}: " + (level.Find("sprite_lock").gameObject.activeSelf ? "locked" : $"level {level.Find("label_level_no").GetComponent<UILabel>().text}, {stars}"));
	}
}
