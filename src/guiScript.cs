/*
 * Makes a GUI button act on clicks. Awake scales its layout through telretia2DScript, and Update
 * asks for a hit, then dispatches on the object's name. start and restart call GameStart and title
 * calls GameTitle, each passing the button's parent to be destroyed; ranking and credit only play
 * the touch sound.
 */
using UnityEngine;

public class guiScript : MonoBehaviour {

	private telretia2DScript telretia;
	private gmScript gmscript;
	private smScript smscript;
	private float timer;
	private int waitingTime=3;
	private bool test;

	void Awake () {
		GameObject.Find("Main Camera").GetComponent<telretia2DScript>().setScaling(gameObject);

	}

	// Use this for initialization
	private void Start () {
		telretia = GameObject.Find("Main Camera").GetComponent<telretia2DScript>();
		gmscript = GameObject.Find("GameManager").GetComponent<gmScript>();
		smscript = GameObject.Find("SoundManager").GetComponent<smScript>();
	}
	
	// Update is called once per frame
	void Update () {
		// No button responds while gamemode is -2.
		if(telretia.getTouchDown(gameObject) == true && gmscript.gamemode != -2) {
			if(gameObject.name == "start") {
				smscript.Play("touch");
				gmscript.GameStart(gameObject.transform.parent.gameObject);
			}
			if(gameObject.name == "restart") {
				smscript.Play("touch");
				gmscript.GameStart(gameObject.transform.parent.gameObject);
			}
			if(gameObject.name == "title") {
				smscript.Play("touch");
				gmscript.GameTitle(gameObject.transform.parent.gameObject);
			}
			if(gameObject.name == "ranking") {
				smscript.Play("touch");
			}
			if(gameObject.name == "credit") {
				smscript.Play("touch");
			}
		}
	}
}
