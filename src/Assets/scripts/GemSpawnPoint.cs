/*
 * Marks a gem position with a green editor sphere and spawns the gem prefab there, rotated 90°
 * about X.
 */
using UnityEngine;

public class GemSpawnPoint : MonoBehaviour {
	public Transform gemPrefab;

	void OnDrawGizmos(){
		Gizmos.color = Color.green;
		Gizmos.DrawSphere(this.transform.position, 1f);
	}

	public void instantiate(){
		Instantiate(gemPrefab, this.gameObject.transform.position, Quaternion.Euler(90f,0,0));
	}
}
