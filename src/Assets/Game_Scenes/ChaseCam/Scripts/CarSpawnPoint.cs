/*
 * Marks a spot where a given car prefab is spawned, drawn as a red sphere in the editor.
 */
using UnityEngine;

public class CarSpawnPoint : MonoBehaviour {
    public float rotation;

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(transform.position, 1.0f);
    }

    public void instantiate(GameObject prefab)
    {
        // Only yaw is applied: rotation is degrees about the vertical axis.
        Instantiate(prefab, gameObject.transform.position, Quaternion.Euler(0, rotation, 0));
    }
}
