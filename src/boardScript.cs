/*
 * Recycles distance boards. Each frame it reads the GameManager's shared screenLeft; once this
 * board has scrolled left of it, it spawns a replacement further right. The replacement is
 * labelled with gmScript.boardtext, which then goes up by 10, and this board destroys itself.
 */
using UnityEngine;

public class boardScript : MonoBehaviour {

	private gmScript gmscript;
	public GameObject boardPrefab;

	private heroScript heroscript;

	// Use this for initialization
	private void Start(){
		this.gmscript = GameObject.Find("GameManager").GetComponent<gmScript>();
	}

	// Update is called once per frame
	private void Update () {
		int stageleft = gmscript.screenLeft;

		if(transform.position.x < stageleft ) {
			GameObject instance =Instantiate(boardPrefab) as GameObject;
			
			Vector3 pos =instance.transform.position;
			// The first board, at x 10, is passed when screenLeft reaches 12, so its successor
			// lands at 50, which is 20 past the board at 30.
			pos.x = stageleft + 38;
			pos.y = -3f;
			instance.transform.position = pos;
			
			GameObject boardtext = instance.transform.FindChild ( "text" ).gameObject;
			TextMesh text = (TextMesh)boardtext.GetComponent( "TextMesh" );
			int textvalue =gmscript.boardtext;
			text.text = "" + textvalue;
			if(textvalue > 99) {
				Vector3 pos2 = boardtext.transform.position;
				pos2.x = instance.transform.position.x + 0.1f;
				boardtext.transform.position = pos2;
			}
			gmscript.boardtext += 10;
			Destroy(gameObject);
		}
	}
}
