using UnityEngine;

/// <summary>
/// Splash screen: switches to the "main" scene after 100 frames.
/// </summary>
public class logoScript : MonoBehaviour {

	private int count;

	// Use this for initialization
	void Start () {
		count=100;
	}
	
	// Update is called once per frame
	void Update () {
		if(count == 0) {
			Application.LoadLevel("main");
		}
		else {
			count--;
		}
	}
}
