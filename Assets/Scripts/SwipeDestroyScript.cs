using UnityEngine;



public class SwipeDestroyScript : MonoBehaviour {
	private float timer;
	// Use this for initialization
	void Start () {
		bool isNotFirstLaunch = PlayerPrefsX.GetBool ("notFirstLaunch", false);
		// First launch keeps this for 4 seconds, later launches 2; the flag is saved at once.
		if (isNotFirstLaunch) {
			timer = 2;
		} else {
			PlayerPrefsX.SetBool ("notFirstLaunch", true);
			PreviewLabs.PlayerPrefs.Flush();
			timer = 4;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (timer < 0){
			Destroy(gameObject);
		}
		timer -= Time.deltaTime;
	}
}
