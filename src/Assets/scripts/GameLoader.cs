/*
 * Loads the "game" scene immediately when this scene starts.
 */
using UnityEngine;

public class GameLoader : MonoBehaviour {
	void Start () {
		Application.LoadLevel("game");
	}

	void Update () {
	
	}
}
