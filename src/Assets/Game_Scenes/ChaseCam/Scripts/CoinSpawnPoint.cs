/*
 * Marks where a coin group prefab is placed, drawn as a blue sphere in the editor.
 */
using UnityEngine;

public class CoinSpawnPoint : MonoBehaviour {
    public Transform groupPrefab;
    public float rotation;

    void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawSphere(transform.position, 1.0f);
    }

    public void instantiate()
    {
        // The group's yaw comes from rotation in degrees, and the spawned instance is not kept.
        Instantiate(groupPrefab, gameObject.transform.position, Quaternion.Euler(0, rotation, 0));

    }
}
