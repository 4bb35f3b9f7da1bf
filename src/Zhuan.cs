/*
 * Spins the object around its own position about the z axis at Speed degrees per second, scaled by
 * frame time.
 */
using UnityEngine;

public class Zhuan : MonoBehaviour {

	public float Speed;

	void Start () {
		
	}

	void Update () {
        transform.RotateAround(this.transform.position, new Vector3(0.0f, 0.0f, 1.0f), Speed * Time.deltaTime);
	}
}
