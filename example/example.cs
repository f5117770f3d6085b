using System;
using UnityEngine;

/// <summary>
/// Does the engine's part: builds the "logo" and "main" scenes (art is blank: names, tags, sizes
/// and positions only), runs frames on typed commands and prints what the screen would show.
/// </summary>
public class example {

	public const int gameWidth = 1280;
	public const int gameHeight = 720;

	// Arguments: screen width and height, the game's size when none is given.
	public static void Main (string[] args) {
		Screen.width = args.Length > 1 ? int.Parse(args[0]) : gameWidth;
		Screen.height = args.Length > 1 ? int.Parse(args[1]) : gameHeight;
		setScenes();
		Engine.Load("logo");
		string line;
		while((line = Console.ReadLine()) != null) {
			run(line);
			print();
		}
	}

	public static void setScenes () {
		Engine.Register("logo", () => {
			GameObject logo = new GameObject("logo");
			logo.AddComponent<logoScript>();
			Engine.roots.Add(logo);
		});
		Engine.Register("main", setMain);
	}

	/// <summary>
	/// Commands: "wait N" (N frames, no input), "right N" and "left N" (that arrow held N frames),
	/// "touch X Y N" (a touch held at screen pixel X,Y for N frames, the first of them the press).
	/// </summary>
	public static void run (string command) {
		string[] word = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int frames = int.Parse(word[word.Length - 1]);
		for(int i = 0; i < frames; i++) {
			Input.key = word[0] == "right" ? KeyCode.RightArrow : word[0] == "left" ? KeyCode.LeftArrow : KeyCode.None;
			Input.mouseHeld = word[0] == "touch";
			Input.mouseDown = Input.mouseHeld && i == 0;
			if(Input.mouseHeld) {
				Input.mousePosition = new Vector3(float.Parse(word[1]), float.Parse(word[2]), 0);
			}
			Engine.Frame();
		}
	}

	// The scene, then each object with its position and what it shows.
	public static void print () {
		Console.WriteLine("scene " + Engine.scene);
		foreach(GameObject obj in Engine.All()) {
			string line = "  " + obj.name + " " + obj.transform.position;
			if(obj.GetComponent<GUITexture>() != null) {
				line += " button " + obj.GetComponent<GUITexture>().pixelInset;
			}
			if(obj.GetComponent<GUIText>() != null) {
				line += " text \"" + obj.GetComponent<GUIText>().text + "\"";
			}
			if(obj.GetComponent<TextMesh>() != null) {
				line += " text \"" + obj.GetComponent<TextMesh>().text + "\"";
			}
			if(obj.GetComponent<Camera>() != null) {
				line += " rect " + obj.GetComponent<Camera>().rect + " sky " + obj.GetComponent<Skybox>().material?.name;
			}
			if(obj.GetComponent<Animator>() != null) {
				line += " state " + obj.GetComponent<Animator>().state;
			}
			Console.WriteLine(line);
		}
	}

	private static GameObject child (GameObject parent, string name) {
		GameObject obj = new GameObject(name);
		obj.transform.parent = parent.transform;
		return obj;
	}

	// A menu button at a rect of game pixels, bottom-left origin.
	private static void button (GameObject panel, string name, float x, float y) {
		GameObject obj = child(panel, name);
		obj.AddComponent<GUITexture>().pixelInset = new Rect(x, y, 200, 60);
		obj.AddComponent<guiScript>();
	}

	private static void label (GameObject panel, string name, float y) {
		GameObject obj = child(panel, name);
		obj.AddComponent<GUIText>().pixelOffset = new Vector2(640, y);
		obj.GetComponent<GUIText>().fontSize = 40;
		// guiScript scales the label to the screen; it has no GUITexture, so it is never pressed.
		obj.AddComponent<guiScript>();
	}

	private static void setMain () {
		GameObject title = new GameObject("titlelogo");
		button(title, "start", 540, 300);
		button(title, "ranking", 540, 200);
		button(title, "credit", 540, 100);

		GameObject gameover = new GameObject("gameoverlogo");
		label(gameover, "textscore", 500);
		label(gameover, "textbest", 420);
		button(gameover, "restart", 320, 100);
		button(gameover, "title", 760, 100);
		button(gameover, "ranking", 540, 200);

		GameObject hero = new GameObject("hero");
		hero.AddComponent<heroScript>().gameoverlogo = gameover;
		hero.AddComponent<Animator>();
		hero.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);

		GameObject[] grounds = new GameObject[9];
		for(int i = 0; i < 9; i++) {
			grounds[i] = new GameObject("ground" + i);
			grounds[i].tag = "Ground";
			grounds[i].AddComponent<groundScript>().groundPrefab = grounds;
		}

		GameObject meteor = new GameObject("meteor");
		meteor.tag = "Meteor";
		meteor.AddComponent<meteorScript>();
		meteor.AddComponent<BoxCollider2D>();

		GameObject board = new GameObject("board");
		board.tag = "Board";
		board.AddComponent<boardScript>().boardPrefab = board;
		child(board, "text").AddComponent<TextMesh>();

		GameObject manager = new GameObject("GameManager");
		gmScript gm = manager.AddComponent<gmScript>();
		gm.titlelogo = title;
		gm.heroPrefab = hero;
		gm.groundPrefab = grounds;
		gm.meteorPrefab = meteor;
		gm.boardPrefab = board;

		GameObject camera = new GameObject("Main Camera");
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<Skybox>();
		telretia2DScript telretia = camera.AddComponent<telretia2DScript>();
		telretia.gameWidth = gameWidth;
		telretia.gameHeight = gameHeight;
		cameraScript skies = camera.AddComponent<cameraScript>();
		skies.skybox1 = new Material { name = "sky1" };
		skies.skybox2 = new Material { name = "sky2" };
		skies.skybox3 = new Material { name = "sky3" };
		skies.skybox4 = new Material { name = "sky4" };

		GameObject sound = new GameObject("SoundManager");
		sound.AddComponent<AudioSource>();
		sound.AddComponent<smScript>().clips = new AudioClip[] {
			new AudioClip { name = "readygo" }, new AudioClip { name = "mainbgm" }, new AudioClip { name = "touch" }, new AudioClip { name = "miss" }
		};

		Engine.roots.Add(manager);
		Engine.roots.Add(camera);
		Engine.roots.Add(sound);
	}
}
