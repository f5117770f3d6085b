/*
 * Holds four skybox materials and sets the camera's Skybox to one of them: skybox1 at start, then
 * whichever number changeSkybox receives.
 */
using UnityEngine;

public class cameraScript : MonoBehaviour {

	public Material skybox1;
	public Material skybox2;
	public Material skybox3;
	public Material skybox4;

	// Use this for initialization
	private void Start () {
		gameObject.GetComponent<Skybox>().material = skybox1;
	}
	
	// Update is called once per frame
	private void Update () {
	}

	/// <summary>
	/// Numbers outside 1 to 4 leave the current material unchanged.
	/// </summary>
	public void changeSkybox (int no) {
		if(no == 1) {	
			gameObject.GetComponent<Skybox>().material = skybox1;
		}
		if(no == 2) {	
			gameObject.GetComponent<Skybox>().material = skybox2;
		}
		if(no == 3) {	
			gameObject.GetComponent<Skybox>().material = skybox3;
		}
		if(no == 4) {	
			gameObject.GetComponent<Skybox>().material = skybox4;
		}
	}
}
