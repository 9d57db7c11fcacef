/*
 * Randomly spins each bullet hole about its local up axis, then destroys it ten seconds later.
 */
using UnityEngine;

public class BulletHole : MonoBehaviour {

	void Start () {
        float rotation = Random.Range(0, 360);
        transform.Rotate(0, rotation, 0);
        Destroy(gameObject, 10f);
    }
}
