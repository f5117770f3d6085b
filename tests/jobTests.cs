/*
 * Drives the whole game through example's host. Each test rebuilds the scenes, loads one and feeds
 * typed commands to example.run, then reads the scene through GameObject.Find, tags and
 * components, along with gmScript's public fields and PlayerPrefs. The helpers chain in order:
 * title loads main, play presses start from there and waits into play, and hit then restores only
 * the hero's collider. Where a state would take long to reach, a test sets gmScript fields such as
 * gamelevel, screenLeft or gamemode directly between commands. Sound checks capture Console
 * output, where AudioSource.Play writes one line per clip.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each thing the game does, then the branches they rest on, each through the
/// scenes that example/ builds and the input a player would give.
/// </summary>
public class jobTests {

	// Loads "main" on a screen of the given size and runs its first frame: the title shows.
	private static gmScript title (int width = example.gameWidth, int height = example.gameHeight) {
		// Screen is set before Load so that the scene's first frame already sees the size under
		// test.
		Screen.width = width;
		Screen.height = height;
		// Load clears whatever an earlier test left in roots and runs setMain again, so each call
		// gets fresh prefabs and objects.
		example.setScenes();
		Engine.Load("main");
		example.run("wait 1");
		return GameObject.Find("GameManager").GetComponent<gmScript>();
	}

	// Presses start and waits for play (gamemode 2); meteors pass through the hero until hit().
	private static gmScript play () {
		gmScript gm = title();
		// At 1280 by 720 there are no bars, so 640,330 lies inside start's rect (x 540 to 740, y
		// 300 to 360).
		example.run("touch 640 330 1");
		// With both boxes 0 by 0, Overlaps needs |dx| < 0, which never holds, so no meteor can
		// hit; meteor clones copy this size through MemberwiseClone.
		gm.meteorPrefab.GetComponent<BoxCollider2D>().size = new Vector2(0, 0);
		GameObject.Find("hero").GetComponent<BoxCollider2D>().size = new Vector2(0, 0);
		// Counting the touch frame, this ends on frame 242, the frame on which
		// startingARunLaysOutTheFieldThenReadyGoThenPlay first sees gamemode 2.
		example.run("wait 241");
		Assert.Equal(2, gm.gamemode);
		return gm;
	}

	// Waits for a meteor and drops it on the hero.
	private static void hit () {
		// This has no frame limit: it returns only once a Meteor-tagged object is in the scene.
		while(GameObject.FindGameObjectsWithTag("Meteor").Length == 0) {
			example.run("wait 1");
		}
		GameObject hero = GameObject.Find("hero");
		// A 1 by 2 box against the meteor's 0 by 0 box overlaps when |dx| < 0.5 and |dy| < 1.
		// Putting the meteor on the hero makes the next frame's collision pass call
		// OnCollisionEnter2D on the scripts of both objects.
		hero.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
		GameObject.FindGameObjectsWithTag("Meteor")[0].transform.position = hero.transform.position;
		example.run("wait 1");
	}

	/// <summary>
	/// Engine.All reaches only objects under roots, so prefabs that setMain builds but never adds
	/// there are not counted. Sorting lets the result be compared with fixed lists.
	/// </summary>
	private static float[] xs (string tag) {
		return GameObject.FindGameObjectsWithTag(tag).Select(obj => obj.transform.position.x).OrderBy(x => x).ToArray();
	}

	private static string sky () {
		return GameObject.Find("Main Camera").GetComponent<Skybox>().material.name;
	}

	/// <summary>
	/// LoadLevel only queues the scene, and Frame loads it after the frame's other steps, so the
	/// name changes only once frame 101 ends.
	/// </summary>
	[Fact]
	public void splashSwitchesToMainAfter100Frames () {
		example.setScenes();
		Engine.Load("logo");
		example.run("wait 100");
		Assert.Equal("logo", Engine.scene);
		example.run("wait 1");
		Assert.Equal("main", Engine.scene);
	}

	/// <summary>
	/// 300 frames without input must leave gamemode at -1. The hero prefab is outside roots, so
	/// Find gives null until a run places a hero.
	/// </summary>
	[Fact]
	public void titleShowsItsButtonsAndNothingMoves () {
		gmScript gm = title();
		example.run("wait 300");
		Assert.Equal(-1, gm.gamemode);
		Assert.NotNull(GameObject.Find("start"));
		Assert.NotNull(GameObject.Find("ranking"));
		Assert.NotNull(GameObject.Find("credit"));
		Assert.Null(GameObject.Find("hero"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Meteor"));
	}

	/// <summary>
	/// 1000 by 360 is wider than 16:9. The picture is 360 × 1280 / 720 = 640 pixels wide, so the
	/// viewport width is 0.64 and each bar is (1 − 0.64) / 2 = 0.18. The scale is 360 / 720 = 0.5,
	/// which halves start's 540, 300, 200, 60.
	/// </summary>
	[Fact]
	public void screenOfAnotherAspectGetsBarsAndScaledButtonsOnce () {
		title(1000, 360);
		Rect wide = GameObject.Find("Main Camera").GetComponent<Camera>().rect;
		Assert.Equal(0.18f, wide.x, 3);
		Assert.Equal(0.64f, wide.width, 3);
		Assert.Equal(1f, wide.height);
		Assert.Equal(new Rect(270, 150, 100, 30), GameObject.Find("start").GetComponent<GUITexture>().pixelInset);

		// 640 by 480 is taller: the picture is 640 × 720 / 1280 = 360 high, giving height 0.75 and
		// bars of 0.125. The scale is again 0.5, and five more frames must not shrink the button a
		// second time.
		gmScript gm = title(640, 480);
		example.run("wait 5");
		Rect tall = GameObject.Find("Main Camera").GetComponent<Camera>().rect;
		Assert.Equal(0.125f, tall.y, 3);
		Assert.Equal(0.75f, tall.height, 3);
		Assert.Equal(1f, tall.width);
		Rect start = GameObject.Find("start").GetComponent<GUITexture>().pixelInset;
		Assert.Equal(new Rect(270, 150, 100, 30), start);
		// This is checked right after Instantiate, before any frame, so only the Awake calls that
		// Instantiate runs have had a turn. The offset 640, 500 and font size 40 halve to 320, 250
		// and 20.
		GameObject gameover = (GameObject)UnityEngine.Object.Instantiate(gm.heroPrefab.GetComponent<heroScript>().gameoverlogo);
		GUIText score = gameover.transform.FindChild("textscore").guiText;
		Assert.Equal(new Vector2(320, 250), score.pixelOffset);
		Assert.Equal(20, score.fontSize);
	}

	[Fact]
	public void buttonsActOnAPressInsideThemOnly () {
		// run never calls print, so the captured output holds only sound lines.
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		// 160-pixel side bars: start is at screen x 700 to 900, y 300 to 360.
		gmScript gm = title(1600, 720);
		// 600 is left of start's 700. The presses at 800,250 and 800,150 fall inside ranking (y
		// 200 to 260) and credit (y 100 to 160).
		example.run("touch 600 330 1");
		example.run("touch 800 250 1");
		example.run("touch 800 150 1");
		// This frame is set by hand so the button is held without a press over start; the sound
		// check leaves room for no touch from it.
		Input.mouseHeld = true;
		Input.mouseDown = false;
		Input.mousePosition = new Vector3(800, 330, 0);
		Engine.Frame();
		// At gamemode -2 even a real press on start must change nothing; back at -1, the same
		// press gives gamemode 0.
		gm.gamemode = -2;
		example.run("touch 800 330 1");
		Assert.Equal(-2, gm.gamemode);
		Assert.Equal("sound touch\nsound touch\n", output.ToString().Replace("\r", ""));

		gm.gamemode = -1;
		example.run("touch 800 330 1");
		Assert.Equal(0, gm.gamemode);
	}

	[Fact]
	public void startingARunLaysOutTheFieldThenReadyGoThenPlay () {
		gmScript gm = title();
		// The sky is changed first so that the later sky1 check shows that a new run resets it.
		GameObject.Find("Main Camera").GetComponent<cameraScript>().changeSkybox(2);
		example.run("touch 640 330 1");
		example.run("wait 1");
		Assert.Null(GameObject.Find("titlelogo"));
		Assert.Equal(new Vector3(-10, -3, 0), GameObject.Find("hero").transform.position);
		Assert.Equal(Enumerable.Range(0, 12).Select(i => -12f + i * 2), xs("Ground"));
		Assert.All(GameObject.FindGameObjectsWithTag("Ground"), ground => Assert.Equal(-5f, ground.transform.position.y));
		Assert.Equal(new float[] { 10, 30 }, xs("Board"));
		Assert.Equal(new string[] { "10", "20" }, GameObject.FindGameObjectsWithTag("Board").Select(board => board.transform.FindChild("text").GetComponent<TextMesh>().text));
		Assert.Equal("sky1", sky());
		// Counting the touch as frame 1, gamemode is still 0 after frame 61, turns 1 on frame 62
		// and turns 2 on frame 242, 180 frames later.
		example.run("wait 59");
		Assert.Equal(0, gm.gamemode);
		example.run("wait 1");
		Assert.Equal(1, gm.gamemode);
		example.run("wait 179");
		Assert.Equal(1, gm.gamemode);
		example.run("wait 1");
		Assert.Equal(2, gm.gamemode);
	}

	[Fact]
	public void meteorsDropAtTheirIntervalAndFallAtTheirSpawnSpeed () {
		gmScript gm = play();
		// A new spawn is told apart by its y of 17. A clone joins roots during Update, but Frame
		// listed its scripts at the frame's start, so the clone first moves on the next frame.
		gm.meteorspeed = 0.5f;
		int[] columns = new int[3];
		int spawns = 0;
		for(int frame = 1; frame <= 600; frame++) {
			example.run("wait 1");
			GameObject[] meteors = GameObject.FindGameObjectsWithTag("Meteor");
			Assert.All(meteors, meteor => Assert.True(meteor.transform.position.y >= -5f));
			meteors = meteors.Where(meteor => meteor.transform.position.y == 17f).ToArray();
			// One spawn every six frames, on frames 5, 11, 17 and so on, counted after play();
			// each spawn lands on an even x.
			Assert.Equal(frame % 6 == 5 ? 1 : 0, meteors.Length);
			if(meteors.Length == 1) {
				int x = (int)meteors[0].transform.position.x;
				Assert.Equal(0, x % 2);
				// columns is a ring of the last three spawn columns, zeros until filled, and each
				// new x must differ from all three.
				Assert.DoesNotContain(x, columns);
				columns[spawns++ % 3] = x;
			}
		}
		Transform first = GameObject.FindGameObjectsWithTag("Meteor")[0].transform;
		float y = first.position.y;
		// Raising meteorspeed to 1 must not speed up an existing meteor, which keeps falling 0.5 a
		// frame.
		gm.meteorspeed = 1f;
		example.run("wait 1");
		Assert.Equal(y - 0.5f, first.position.y, 3);
		int count = GameObject.FindGameObjectsWithTag("Meteor").Length;
		// In gamemode 4, six frames (one full spawn interval) must neither move meteors nor add
		// any.
		gm.gamemode = 4;
		example.run("wait 6");
		Assert.Equal(y - 0.5f, first.position.y, 3);
		Assert.Equal(count, GameObject.FindGameObjectsWithTag("Meteor").Length);
	}

	/// <summary>
	/// Each 11-frame hold moves the hero one 2-unit step, and a left step from -10 is refused.
	/// Touches at x 100 and 1000 fall in the two halves of the 1280-wide screen and act as the
	/// arrows. Past x 0 the camera follows, moving screenLeft from -12 to -10.
	/// </summary>
	[Fact]
	public void heroStepsByArrowsAndTouchHalvesThenScrolls () {
		gmScript gm = play();
		Transform hero = GameObject.Find("hero").transform;
		example.run("left 11");
		Assert.Equal(-10f, hero.position.x, 3);
		example.run("right 11");
		Assert.Equal(-8f, hero.position.x, 3);
		Assert.Equal("heroAnimation_right", hero.GetComponent<Animator>().state);
		example.run("touch 100 300 11");
		Assert.Equal(-10f, hero.position.x, 3);
		example.run("touch 1000 300 11");
		example.run("right 44");
		Assert.Equal(0f, hero.position.x, 3);
		Assert.Equal(-12, gm.screenLeft);
		example.run("right 11");
		Assert.Equal(2f, hero.position.x, 3);
		Assert.Equal(2f, GameObject.Find("Main Camera").transform.position.x, 3);
		Assert.Equal(-10, gm.screenLeft);
	}

	/// <summary>
	/// A step scores on its seventh frame: after right 6 the distance is 0, and one more frame
	/// gives 1. With gamelevel at 29 the next new tile is the 30th, which raises difficulty. Four
	/// such raises cycle the sky through sky2, sky3, sky4 and back to sky1, and meteorcount ends at
	/// 1.
	/// </summary>
	[Fact]
	public void newGroundScoresAndEveryThirtyRaisesDifficultyAndSky () {
		gmScript gm = play();
		example.run("right 6");
		Assert.Equal(0, gm.distance);
		example.run("wait 1");
		Assert.Equal(1, gm.distance);
		example.run("wait 4");
		gm.gamelevel = 29;
		example.run("right 11");
		Assert.Equal(2, gm.distance);
		Assert.Equal(4, gm.meteorcount);
		Assert.Equal(0.3f, gm.meteorspeed);
		Assert.Equal("sky2", sky());
		for(int i = 0; i < 3; i++) {
			gm.gamelevel = 29;
			example.run("right 11");
		}
		Assert.Equal("sky1", sky());
		Assert.Equal(1, gm.meteorcount);
	}

	/// <summary>
	/// Walking back over a tile scores nothing, so right, left, right still leaves distance 1. With
	/// meteorcount already 0, a raise keeps it at 0 and brings meteorspeed to 0.32. changeSkybox(5)
	/// leaves sky2 in place.
	/// </summary>
	[Fact]
	public void oldGroundScoresNothingAndSpeedGrowsOnlyAtNoGapAndOtherSkiesAreIgnored () {
		gmScript gm = play();
		example.run("right 11");
		example.run("left 11");
		example.run("right 11");
		Assert.Equal(1, gm.distance);
		gm.meteorcount = 0;
		gm.gamelevel = 29;
		example.run("right 11");
		Assert.Equal(0, gm.meteorcount);
		Assert.Equal(0.32f, gm.meteorspeed, 3);
		GameObject.Find("Main Camera").GetComponent<cameraScript>().changeSkybox(5);
		Assert.Equal("sky2", sky());
	}

	/// <summary>
	/// Six steps take the hero from -10 to 2, and the last one scrolls screenLeft to -10. The tile
	/// at -12 is then past the edge and reappears 24 further on, at 12.
	/// </summary>
	[Fact]
	public void groundTilePastTheLeftEdgeIsLaidAgainOnTheRight () {
		gmScript gm = play();
		example.run("right 66");
		Assert.Equal(-10, gm.screenLeft);
		Assert.Equal(Enumerable.Range(0, 12).Select(i => -10f + i * 2), xs("Ground"));
	}

	/// <summary>
	/// At screenLeft 12 the sign at 10 is past the edge and is set again after the one at 30,
	/// reading the next distance. With boardtext forced to 100 and screenLeft 32, the sign at 30
	/// goes next, and its three-digit text sits at 70.1.
	/// </summary>
	[Fact]
	public void signPastTheLeftEdgeIsSetAgainWithTheNextDistance () {
		gmScript gm = play();
		gm.screenLeft = 12;
		example.run("wait 1");
		Assert.Equal(new float[] { 30, 50 }, xs("Board"));
		Transform text = GameObject.FindGameObjectsWithTag("Board").Last().transform.FindChild("text");
		Assert.Equal("30", text.GetComponent<TextMesh>().text);
		Assert.Equal(50f, text.position.x);
		Assert.Equal(40, gm.boardtext);
		gm.boardtext = 100;
		gm.screenLeft = 32;
		example.run("wait 1");
		text = GameObject.FindGameObjectsWithTag("Board").Last().transform.FindChild("text");
		Assert.Equal("100", text.GetComponent<TextMesh>().text);
		Assert.Equal(70.1f, text.position.x, 3);
	}

	/// <summary>
	/// bestscore is reset first because PlayerPrefs keeps values in a static dictionary that
	/// outlasts each test. After the hit (gamemode 3), 120 frames pass with no panel; the 121st
	/// shows it with gamemode 4, and the distance of 1 from one step is both score and best.
	/// </summary>
	[Fact]
	public void hitShowsGameOverWithDistanceAndBest () {
		PlayerPrefs.SetInt("bestscore", 0);
		gmScript gm = play();
		example.run("right 11");
		hit();
		Assert.Equal(3, gm.gamemode);
		Assert.Equal("heroAnimation_down", GameObject.Find("hero").GetComponent<Animator>().state);
		example.run("wait 120");
		Assert.Null(GameObject.Find("textscore"));
		example.run("wait 1");
		Assert.Equal(4, gm.gamemode);
		Assert.Equal("1", GameObject.Find("textscore").transform.guiText.text);
		Assert.Equal("1", GameObject.Find("textbest").transform.guiText.text);
		Assert.Equal(1, PlayerPrefs.GetInt("bestscore"));
		Assert.Null(GameObject.Find("ranking"));
	}

	/// <summary>
	/// A best of 50 beats this run's 0, so it stays. 420,130 lies in restart (x 320 to 520, y 100
	/// to 160): gamemode turns 0 at once, and the panel is gone one frame later.
	/// </summary>
	[Fact]
	public void worseRunKeepsTheBestAndRestartBeginsANewRun () {
		PlayerPrefs.SetInt("bestscore", 50);
		gmScript gm = play();
		hit();
		example.run("wait 121");
		Assert.Equal("50", GameObject.Find("textbest").transform.guiText.text);
		Assert.Equal(50, PlayerPrefs.GetInt("bestscore"));
		example.run("touch 420 130 1");
		Assert.Equal(0, gm.gamemode);
		example.run("wait 1");
		Assert.Null(GameObject.Find("textbest"));
		Assert.Equal(new Vector3(-10, -3, 0), GameObject.Find("hero").transform.position);
	}

	/// <summary>
	/// gamelevel 29 plus six steps raises the level once, so the sky has changed before the hit.
	/// 860,130 lies in the title button (x 760 to 960, y 100 to 160), and the next frame must show
	/// the title with sky1 back.
	/// </summary>
	[Fact]
	public void titleButtonClearsTheRunAndShowsTheTitle () {
		gmScript gm = play();
		gm.gamelevel = 29;
		example.run("right 66");
		hit();
		example.run("wait 121");
		example.run("touch 860 130 1");
		example.run("wait 1");
		Assert.Equal(-1, gm.gamemode);
		Assert.Null(GameObject.Find("gameoverlogo"));
		Assert.Null(GameObject.Find("hero"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Ground"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Board"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Meteor"));
		Assert.Equal(new Vector3(0, 0, -10), GameObject.Find("Main Camera").transform.position);
		Assert.Equal("sky1", sky());
		Assert.NotNull(GameObject.Find("start"));
		Assert.Null(GameObject.Find("ranking"));
	}

	/// <summary>
	/// The order expected is touch from the start press, then readygo, mainbgm and, after the hit,
	/// miss.
	/// </summary>
	[Fact]
	public void eachSoundPlaysItsClip () {
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		play();
		hit();
		Assert.Equal("sound touch\nsound readygo\nsound mainbgm\nsound miss\n", output.ToString().Replace("\r", ""));
	}
}
