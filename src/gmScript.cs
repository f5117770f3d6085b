/*
 * Runs the game state and spawning. GameStart and GameTitle are called from GUI buttons; they
 * destroy the passed logo parent, the hero and every Ground, Board and Meteor tagged object.
 * GameStart then resets difficulty, lays out 12 ground tiles and two boards, and enters mode 0.
 * Update advances modes 0, 1 and 2 on timers and spawns meteors only in mode 2. The hero script
 * changes screenLeft, distance and the difficulty fields, which the ground, board and meteor
 * scripts read.
 */
using UnityEngine;

public class gmScript : MonoBehaviour {

	private telretia2DScript cmscript;
	private smScript smscript;
	private int screenwidth;
	private int screenHeight;

	private float timer;
	private int waitingTime;

	public GameObject titlelogo;
	public GameObject heroPrefab;
	public GameObject[] groundPrefab;
	public GameObject meteorPrefab;
	public GameObject boardPrefab;

	private GameObject camera;
	private GameObject hero;

	// gameManagerの状態
	public int gamemode;
	// タイトル = -1
	// スタート前のスリープ = 0
	// レディーゴー中 = 1
	// プレイ中 = 2
	// キャラが死んでからのスリープ = 3
	// ゲームオーバーの画面みせてる間 = 4
	// クレジット = -2

	[HideInInspector]
	public bool loginsucess;

	[HideInInspector]
	public int gamelevel;
	[HideInInspector]
	public int levelpatarn;
	[HideInInspector]
	public float meteorspeed;
	[HideInInspector]
	public int meteorcount;
	/// <summary>
	/// Frames until the next meteor. It counts from meteorcount down to 0 and spawns on the
	/// following frame, so with meteorcount 5 a meteor appears every sixth frame.
	/// </summary>
	private int meteorCountdown;

	[HideInInspector]
	public int screenLeft;
	[HideInInspector]
	public int boardtext;
	[HideInInspector]
	public int distance;
	[HideInInspector]
	public int meteornum;

	/// <summary>
	/// The last three meteor x positions, newest first; a new meteor never reuses any of them.
	/// </summary>
	private int premeteor_position1;
	private int premeteor_position2;
	private int premeteor_position3;
	private int skyboxno;

	/// <summary>
	/// Hero and meteor movement are fixed steps per frame, so their speed depends on this 60 cap.
	/// </summary>
	void Awake () {
		Application.targetFrameRate = 60;
	}

	// Use this for initialization
	void Start () {

		screenwidth = Screen.width;
		screenHeight = Screen.height;
		camera = GameObject.Find("Main Camera");

		cmscript = camera.GetComponent<telretia2DScript>();
		smscript = GameObject.Find("SoundManager").GetComponent<smScript>();
		gamemode = -1; // ゲーム開始回避
		Instantiate (titlelogo); 
	}

	public void GameTitle (GameObject parent) {
		camera.transform.position = new Vector3(0,0,-10);

		skyboxno = 1;
		camera.GetComponent<cameraScript>().changeSkybox(1);


		Destroy (parent);

		if(GameObject.Find("hero") != null) {
			Destroy(GameObject.Find("hero"));
		}

		GameObject[] datas;
		datas = GameObject.FindGameObjectsWithTag("Ground");
		foreach(GameObject data in datas){
			Destroy(data);
		}
		datas = GameObject.FindGameObjectsWithTag("Board");
		foreach(GameObject data in datas){
			Destroy(data);
		}
		datas = GameObject.FindGameObjectsWithTag("Meteor");
		foreach(GameObject data in datas){
			Destroy(data);
		}

		gamemode = -1;


		Instantiate (titlelogo);

		if(loginsucess == false)
			Destroy(GameObject.Find("ranking"));
	}

	public void GameStart (GameObject parent) {
		camera.transform.position = new Vector3(0,0,-10);

		//　初期化
		screenLeft=-12;
		distance = 0;
		gamelevel = 0;
		levelpatarn = 0;
		meteorspeed = 0.3f;
		meteorcount = 5;

		skyboxno = 1;
		camera.GetComponent<cameraScript>().changeSkybox(1);

		// taitle,gameover削除
		Destroy (parent);
		

		// ヒーローならし
		if(GameObject.Find("hero") != null) {
			Destroy(GameObject.Find("hero"));
		}
		hero = Instantiate (heroPrefab) as GameObject;
		hero.name = "hero";


		// 地面の作成
		// 0~8 : prefabはhero位置から左右見えない位置まで（17.5m）
		GameObject[] datas;
		datas = GameObject.FindGameObjectsWithTag("Ground");
		foreach(GameObject data in datas){
			Destroy(data);
		}


		// Twelve tiles two units apart fill x -12 to 10, and groundScript continues the row. For
		// example, when screenLeft becomes -10, the tile at -12 is replaced by one at 12.
		for (int i = 0; i < 12; i++){
			int ground = Random.Range(0, 9);
			
			GameObject instance =Instantiate(groundPrefab[ground]) as GameObject;
			Vector3 pos =instance.transform.position;
			pos.x = -12 + i * 2;
			pos.y = -5f;
			instance.transform.position = pos;
			instance.name = "ground";
		}

		// ボードの作成
		datas = GameObject.FindGameObjectsWithTag("Board");
		foreach(GameObject data in datas){
			Destroy(data);
		}


		for (int i = 0; i < 2; i++){
			GameObject instance =Instantiate(boardPrefab) as GameObject;

			Vector3 pos =instance.transform.position;
			pos.x = 10 + i * 20;
			pos.y = -3f;
			instance.transform.position = pos;
			instance.name = "board";
			
			GameObject boardtext = instance.transform.FindChild ( "text" ).gameObject;
			TextMesh text = (TextMesh)boardtext.GetComponent( "TextMesh" );
			text.text = "" + (10 + i * 10);
		}
		// The boards already show 10 and 20, so the next recycled board shows 30.
		boardtext=30;


		datas = GameObject.FindGameObjectsWithTag("Meteor");
		foreach(GameObject data in datas){
			Destroy(data);
		}

		meteorCountdown = meteorcount;

		gamemode = 0;
		timer = 0;
		// One second in mode 0 before the ready sound, then three seconds in mode 1 before play
		// begins.
		waitingTime = 1;
	}

	private void Update () {
		// スタート前の停止フェーズ
		if(gamemode == 0) {
			timer += Time.deltaTime;
			if(timer > waitingTime) {
				smscript.Play("readygo");
				gamemode = 1;
				waitingTime = 3;
				timer = 0;
			}
		}
		// スタート直後の準備フェーズ
		if(gamemode == 1) {
			timer += Time.deltaTime;
			if(timer > waitingTime) {
				smscript.Play("mainbgm");
				gamemode = 2;
				timer = 0;
			}
		}

		// 隕石
		if(meteorCountdown == 0 && gamemode == 2) {
			meteornum++;



			GameObject instance =Instantiate(meteorPrefab) as GameObject;
			Vector3 pos =instance.transform.position;
			int random;
			do {
				// Candidates run from screenLeft+2 to screenLeft+34, with odd values raised to the
				// next even one so they match the even x of the ground tiles. For example,
				// screenLeft -12 and a roll of -5 gives -4. It rerolls while the value equals any
				// of the last three positions.
				random = Random.Range(screenLeft+2, screenLeft+35);
				if(random % 2 != 0) {
					random++;
				}
			}while(premeteor_position1 == random
			 || premeteor_position2 == random
			 || premeteor_position3 == random);
			premeteor_position3 = premeteor_position2;
			premeteor_position2 = premeteor_position1;
			premeteor_position1 = random;

			pos.x = random;
			pos.y = 17f;
			instance.transform.position = pos;
			instance.name = "meteor";

			meteorCountdown = meteorcount;
		}
		else if(meteorCountdown > 0 && gamemode == 2) {
			meteorCountdown--;
		}
	}

	/// <summary>
	/// Cycles 1 to 4 and back to 1; heroScript calls it whenever gamelevel wraps.
	/// </summary>
	public void changeSkybox() {
		skyboxno++;
		if(skyboxno == 5) {
			skyboxno = 1;
		}
		camera.GetComponent<cameraScript>().changeSkybox(skyboxno);
	}

}
