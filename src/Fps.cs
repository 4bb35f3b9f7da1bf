using UnityEngine;

/// <summary>
/// Counts frames over each second of deltaTime and publishes the count in fpsOut.
/// </summary>
public class Fps : MonoBehaviour {
    public static byte fpsOut = 0;
	private float framet=0;
	/// <summary>
	/// A byte counter wraps past 255 frames per second.
	/// </summary>
	private byte fps=0;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update() {
		fps++;
		framet+=Time.deltaTime;	
		if(framet>=1){
			fpsOut = fps;
			fps=0;
			// Subtracting one second instead of resetting to zero carries the overshoot into the
			// next second.
			framet--;
		}
	}
}
