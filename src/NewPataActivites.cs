using UnityEngine;

/// <summary>
/// Unity component with empty Start and Update; it does nothing at runtime.
/// </summary>
public class NewPataActivites : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
