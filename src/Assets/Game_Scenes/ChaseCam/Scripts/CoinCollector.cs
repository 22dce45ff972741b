/*
 * Sends trigger contacts to the scene's GameController, reporting gem-tagged objects as gems and
 * anything else as coins.
 */
using UnityEngine;


public class CoinCollector : MonoBehaviour {

	private GameController gameController;

	// Use this for initialization
	void Start () {
		// Needs an object named GameController carrying that component, or this call throws.
		gameController = GameObject.Find("GameController").GetComponent<GameController>();
	}

	void OnTriggerEnter(Collider other)
	{
		if( other.tag == "gem")
		{
			gameController.gemCollected(other.gameObject);
		}
		else
		{
			gameController.coinCollected(other.gameObject);
		}
	}
}
