/*
 * Recycles ground tiles. Once a tile is left of gmScript.screenLeft, it spawns a random one of the
 * first nine prefabs at screenLeft+22 and destroys itself, so the row scrolls along with the hero.
 */
using UnityEngine;

public class groundScript : MonoBehaviour {

	private gmScript gmscript;
	public GameObject[] groundPrefab;

	// Use this for initialization
	private void Start () {
		this.gmscript = GameObject.Find("GameManager").GetComponent<gmScript>();
	}
	
	// Update is called once per frame
	private void Update () {
		int stageleft = gmscript.screenLeft;

		if(transform.position.x < stageleft ) {
			int ground = Random.Range(0, 9);
			
			GameObject instance =Instantiate(groundPrefab[ground]) as GameObject;
	
			Vector3 pos =instance.transform.position;
			pos.x = stageleft + 22;
			pos.y = -5f;
			instance.transform.position = pos;
			instance.name = "ground";

			Destroy(gameObject);
		}
	}
}
