// Stand-in for the Realistic Car Controller: the car's controller, with the one call that the game makes.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour {
	public float speed;

	public void resetSpeed() { speed = 0f; }
}
