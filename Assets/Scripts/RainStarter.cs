using UnityEngine;

/// <summary>
/// Starts the rain each time this object is enabled, not only the first time.
/// </summary>
public class RainStarter : MonoBehaviour {

	public RainCameraController controller;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable () {
		controller.Play ();
	}
}
