using UnityEngine;

public class meteorScript : MonoBehaviour {


	private gmScript gmscript;
	private float moveSpeed;

	// Use this for initialization
	private void Start () {
		gmscript = GameObject.Find("GameManager").GetComponent<gmScript>();
		// Speed is captured at spawn, so later increases affect only new meteors.
		moveSpeed = gmscript.meteorspeed;
	}
	
	// Update is called once per frame
	private void Update () {
		if(gmscript.gamemode == 2) {
			float moveArg = moveSpeed * -1f;
			Vector3 move = new Vector3(0, moveArg, 0);		// 移動量xyzを作成
			transform.Translate(move);
			
			// Removed at y -5, the ground level.
			if(transform.position.y < -5f) {
				Destroy(gameObject);
			}
		}
	}
}
