/*
 * Steps the hero along the ground from arrow keys or the mouse while gamemode is 2, and ends the
 * run on a collision. Each step is 10 frames of 0.2 units. Beyond position 5 the camera moves too
 * and gmScript.screenLeft rises by 2, which recycles ground and boards. Scoring steps raise
 * distance and gamelevel. After a collision, mode 3 waits 2 seconds, saves the best score and
 * shows the game-over logo.
 */
using UnityEngine;

public class heroScript : MonoBehaviour {

	private gmScript gmscript;
	private smScript smscript;
	private float timer;
	private int waitingTime;

	private bool isCameramove;
	private bool isScoreup;

	public GameObject gameoverlogo;

	private int distance;
	private int heroPosition;
	private int heroDirection;
	private int moveCount;
	private Animator animator;

	// Use this for initialization
	private void Start () {
		gmscript = GameObject.Find("GameManager").GetComponent<gmScript>();
		smscript = GameObject.Find("SoundManager").GetComponent<smScript>();
		Vector3 pos = new Vector3(-10,-3,0);
		transform.position = pos;

		heroPosition = 0;
		heroDirection = 0;	// 0 : stop , 1 : right, -1 : left
		moveCount = 0;

		isCameramove = false;
		isScoreup = false;

		animator = GetComponent(typeof(Animator)) as Animator;
	}
	
	// Update is called once per frame
	private void Update () {
		if(gmscript.gamemode == 2) {
			if(moveCount == 0) {
				int touchkey = 0;
				if(Input.GetMouseButton(0)){
					if(Input.mousePosition.x > Screen.width/2){
						touchkey = 1;
					}
					else {
						touchkey = 2;
					}
				}else{
					touchkey = 0;
				}

				if(Input.GetKey(KeyCode.RightArrow) || touchkey == 1) {
					animator.Play("heroAnimation_right");
					if(heroPosition < 5) {
						heroPosition ++;
						isCameramove = false;
						isScoreup = false;
					}
					else {
						isCameramove = true;
						isScoreup = true;
						gmscript.screenLeft = gmscript.screenLeft + 2;
					}
					// Before scrolling starts, a right step scores only while distance is under 5
					// and under the new position, so stepping back left and then right again
					// doesn't score twice.
					if(gmscript.distance < 5 && gmscript.distance < heroPosition) {
						isScoreup = true;
					}
					heroDirection = 1;
					moveCount = 10;
				}
				else if(Input.GetKey(KeyCode.LeftArrow) || touchkey == 2) {
					if(heroPosition > 0 ) {
						animator.Play("heroAnimation_left");
						heroPosition --;
						isCameramove = false;
						isScoreup = false;
						heroDirection = -1;
						moveCount = 10;
					}
				}
			}
			else {
				float moveArg = 0.2f * heroDirection;
				Vector3 move = new Vector3(moveArg, 0, 0);		// 移動量xyzを作成
				transform.Translate(move);  							// hero移動する
				
				if(isCameramove) {
					GameObject cam = GameObject.Find("Main Camera");
					cam.transform.Translate(move);  							// カメラ移動する
				}
				
				if(moveCount == 5 && isScoreup) {
					gmscript.distance++;
					gmscript.gamelevel++;
					if(gmscript.gamelevel > 29) {
						// Every 30 scored steps, meteors spawn a frame sooner until meteorcount
						// reaches 0; after that their fall speed grows by 0.02 instead.
						if(gmscript.meteorcount > 0) {
							gmscript.meteorcount --;
						}
						else {
							gmscript.meteorspeed += 0.02f;
						}
						gmscript.gamelevel = 0;
						gmscript.changeSkybox();						
					}
				}
				moveCount--;
			}
		}

		if(gmscript.gamemode == 3 ) {
			timer = timer + Time.deltaTime;
			if(timer > waitingTime) {
				// PlayerPrefs returns 0 for a missing bestscore, so any first game with a nonzero
				// distance saves it.
				int best = PlayerPrefs.GetInt("bestscore");
				if(best < gmscript.distance) {
					best = gmscript.distance;
					PlayerPrefs.SetInt("bestscore", best);
				}

				Instantiate(gameoverlogo);
				GameObject.Find("textscore").transform.guiText.text = "" + gmscript.distance;
				GameObject.Find("textbest").transform.guiText.text = "" + best;
				if(gmscript.loginsucess == false)
					Destroy(GameObject.Find("ranking"));
				gmscript.gamemode = 4;
				timer=0;
			}
		}

	}

	/// <summary>
	/// Any 2D collision ends the run; mode 3 stops hero movement, meteor movement and meteor
	/// spawning.
	/// </summary>
	private void OnCollisionEnter2D(Collision2D collision) {
		waitingTime = 2;
		timer = 0;
		smscript.Play("miss");
		animator.Play("heroAnimation_down");		// かいてん
		gmscript.gamemode = 3;
	}
}
