// The scenes, built in code as the engine would build them when it loads the scene file: the
// objects the scripts find by name, with the fields the scene sets (see shared/scenes.md).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each builder runs while a scene loads, after the engine has cleared the last one. Objects from
/// Make join the scene at once, while Prefab objects stay out until something instantiates them.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Registration order sets the build index passed with OnLevelWasLoaded: StartScreen 0,
	/// TestLevel 1, HighScoreScreen 2.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("StartScreen", StartScreen);
		Engine.RegisterScene("TestLevel", TestLevel);
		Engine.RegisterScene("HighScoreScreen", HighScoreScreen);
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are offsets from the parent, scaled by
	/// its scale.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z = 0, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static tk2dTextMesh Text(GameObject go, string text)
	{
		tk2dTextMesh mesh = go.AddComponent<tk2dTextMesh>();
		mesh.text = text;
		mesh.Commit();
		return mesh;
	}

	/// <summary>
	/// The tag lets Camera.main find this camera. At z -10 it looks along +z onto the scene, and
	/// size 10 gives a view from y -10 to 10 around the origin.
	/// </summary>
	static void MainCamera()
	{
		GameObject go = Make("Main Camera", 0, 0, -10);
		go.tag = "MainCamera";
		go.AddComponent<Camera>().orthographicSize = 10;
		go.AddComponent<AlignCamera>();
	}

	static void StartScreen()
	{
		MainCamera();
		GameObject menu = Make("Menu", 0, 0);
		StartGame startGame = menu.AddComponent<StartGame>();
		menu.AddComponent<AudioSource>();
		GameObject options = Make("Options", 0, 0);
		startGame.optionSelectScreen = options;
		startGame.sprites = new List<tk2dSprite>();
		string[] names = { "Play", "Science", "Credits", "Vote" };
		for (int i = 0; i < names.Length; i++)
		{
			// The four options stack at y 3, 1, -1 and -3, and sprites keeps them in the same
			// order as names.
			GameObject option = Make(names[i], 0, 3 - 2 * i, 0, options.transform);
			startGame.sprites.Add(option.AddComponent<tk2dSprite>());
			Text(option, names[i]);
		}
		// This needs the loop above to have made Vote. Two objects end up named Credits, and Find
		// returns the option because it was made before the credits screen.
		GameObject.Find("Vote").AddComponent<voteAnim>();
		startGame.scienceScreens = new List<GameObject>();
		for (int i = 1; i <= 3; i++)
		{
			GameObject page = Make("Science " + i, 0, 0);
			Text(page, "SCIENCE PAGE " + i);
			// Inactive pages drop out of the scene's object list, so they get no calls and Find
			// misses them until they are activated.
			page.active = false;
			startGame.scienceScreens.Add(page);
		}
		// A y of 100 puts the credits far outside the camera's view.
		startGame.creditsScreen = Make("Credits", 0, 100);
		Text(startGame.creditsScreen, "CREDITS");
		startGame.muteButton = Make("Mute", 12, -9);
		startGame.muteButton.AddComponent<tk2dSprite>();

		Parallax parallax = Make("Background", 0, 0, 5).AddComponent<Parallax>();
		GameObject[][] layers = new GameObject[4][];
		for (int i = 0; i < 4; i++)
		{
			// Each layer is a one-object array. Layer 1 goes to SuperFront at speed 2, down to
			// layer 4 on Back at 0.25, each speed half the one before.
			layers[i] = new[] { Make("Layer " + (i + 1), 0, 0, 0, parallax.transform) };
			layers[i][0].AddComponent<tk2dSprite>();
		}
		parallax.SuperFront = layers[0];
		parallax.Front = layers[1];
		parallax.Mid = layers[2];
		parallax.Back = layers[3];
		parallax.SuperFrontDx = 2;
		parallax.FrontDx = 1;
		parallax.MidDx = 0.5f;
		parallax.BackDx = 0.25f;
	}

	/// <summary>
	/// A prefab and its children get no Start or Update; the game only uses the copies Instantiate
	/// makes, which include the children.
	/// </summary>
	static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		Engine.MarkPrefab(go);
		return go;
	}

	static tk2dSprite Sprite(string name, float x, float y, float z = 0, Transform parent = null)
	{
		return Make(name, x, y, z, parent).AddComponent<tk2dSprite>();
	}

	/// <summary>
	/// Bacteria and virus prefabs share this shape and differ only in T. The collider lets the
	/// mouse hit them, and both child sprites are copied with each instance.
	/// </summary>
	static GameObject Pathogen<T>(string name) where T : PathogenController
	{
		GameObject go = Prefab(name);
		go.AddComponent<T>();
		go.AddComponent<tk2dSprite>();
		go.AddComponent<BoxCollider>();
		Sprite("MaskOverlay", 0, 0, 0, go.transform);
		Sprite("SugarMolecule", 0, 0, 0, go.transform).gameObject.AddComponent<SugarDNA>();
		return go;
	}

	static void TestLevel()
	{
		MainCamera();
		Shader shader = new Shader();
		GameObject floater = Prefab("TextFloater");
		floater.AddComponent<TextFloater>();
		floater.AddComponent<tk2dTextMesh>();
		floater.AddComponent<AudioSource>();

		GameObject connector = Prefab("Connector");
		GameObject joint = Make("jointConnector", 0, 0, 0, connector.transform);
		joint.AddComponent<line>().additiveParticle = shader;
		joint.AddComponent<LineRenderer>();
		joint.AddComponent<FixedJoint>();
		joint.AddComponent<SpringJoint>();

		GameObject sugar = Prefab("Sugar");
		sugar.tag = "Sugar";
		Sugar sugarScript = sugar.AddComponent<Sugar>();
		sugarScript.Connector = connector.transform;
		sugarScript.additiveShader = shader;
		sugar.AddComponent<tk2dSpriteAnimator>().clipNames = new[] { "s1", "s2", "s3", "s4", "s5", "s6", "s7" };
		// In the engine's rigidbody step, drag 5 scales velocity by 1 - 5 × fixedDeltaTime each
		// frame; at 0.02 that factor is 0.9.
		sugar.AddComponent<Rigidbody>().drag = 5;
		sugar.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1.5f, 1);
		sugar.AddComponent<LineRenderer>();

		GameObject fragment = Prefab("ShotFragment");
		fragment.AddComponent<ShotFragment>();
		fragment.AddComponent<tk2dAnimatedSprite>().clipTime = 0.3f;
		GameObject shot = Prefab("Shot");
		Shot shotScript = shot.AddComponent<Shot>();
		shotScript.m_shotFragmentPrefab = fragment;
		shotScript.newShot = 0.1f;

		// One object carries the level, player, score and spawner scripts, and the level and score
		// controllers share the floater prefab.
		GameObject controller = Make("GameController", 0, 0);
		controller.AddComponent<LevelController>().textFloater = floater;
		PlayerController player = controller.AddComponent<PlayerController>();
		controller.AddComponent<ScoreController>().textFloater = floater;
		VirusSpawner spawner = controller.AddComponent<VirusSpawner>();
		spawner.bacteriaPrefab = Pathogen<BacteriaController>("Bacteria");
		spawner.virusPrefab = Pathogen<VirusController>("Virus");
		spawner.virusPrefab.GetComponent<VirusController>().damagePrSecond = 10;

		// The collider is 20 units tall, as tall as the camera's view.
		GameObject membrane = Make("Membrane", 4, 0);
		membrane.AddComponent<BoxCollider>().size = new Vector3(1, 20, 1);
		foreach (string layer in new[] { "Outer", "Middle", "Inner" })
			Sprite(layer, 0, 0, 0, membrane.transform);
		player.cellInterior = Sprite("Cell Interior", -6, 0, 1).transform;
		GameObject gameover = Make("Gameover", 3.5f, 0, -1);
		// The renderer starts disabled, and Show reports it as off until a script enables it.
		gameover.AddComponent<MeshRenderer>().enabled = false;
		Text(gameover, "GAME OVER");

		SugarSpawner sugarSpawner = Make("Sugar Spawning", -4, -8).AddComponent<SugarSpawner>();
		GameObject fightsLabel = Make("Fights Label", -4, -7), pathogenName = Make("Pathogen Name", -4, -8);
		Text(fightsLabel, "");
		Text(pathogenName, "");
		// text1 gets the lower Pathogen Name label and text2 gets the Fights Label above it.
		sugarSpawner.text1 = pathogenName.transform;
		sugarSpawner.text2 = fightsLabel.transform;
		Make("CombinationAreaTop", -9, 6);
		Make("CombinationAreaBottom", 1, -6);
		GameObject indicator = Make("Square Indicator", -4, 0, 1);
		indicator.AddComponent<squareIndicator>();
		indicator.AddComponent<MeshRenderer>();
		GameObject blaster = Make("Blaster", 4, 0);
		blaster.AddComponent<Blaster>().shotPrefab = shot;
		blaster.AddComponent<AudioSource>();

		for (int i = 1; i <= 7; i++)
		{
			// Dispensers 1 to 7 sit at x -12, from y 7.5 down to -7.5 in steps of 2.5. Each one's
			// sugarType is its number, and each holds the sugar prefab as box.
			GameObject dispenser = Make("Dispenser " + i, -12, 10 - 2.5f * i);
			Copy copy = dispenser.AddComponent<Copy>();
			copy.sugarType = i;
			copy.box = sugar;
			dispenser.AddComponent<tk2dSprite>();
			BoxCollider box = dispenser.AddComponent<BoxCollider>();
			box.size = new Vector3(2, 2, 1);
			box.center = new Vector3(0, 0, 1);
			dispenser.AddComponent<AudioSource>();
		}

		GameObject score = Make("Score", -12, 9.5f);
		score.AddComponent<ShowScore>().secondsPrTick = 0.1f;
		score.AddComponent<tk2dTextMesh>();

		TutorialController tutorial = Make("Tutorial", 0, 0, -2).AddComponent<TutorialController>();
		// Five tutorials, each with a container child 100 units above it that holds the text.
		tutorial.tutorials = new Transform[5];
		for (int i = 0; i < 5; i++)
		{
			tutorial.tutorials[i] = Make("Tutorial " + i, 0, 0, 0, tutorial.transform).transform;
			Text(Make("container", 0, 100, 0, tutorial.tutorials[i]), "TUTORIAL " + (i + 1));
		}

		SugarTypeText captions = Make("Sugar Type Text", -10, 0, -1).AddComponent<SugarTypeText>();
		captions.megaSwitch = true;
		string[] types = { "YELLOW CIRCLE", "BLUE CIRCLE", "YELLOW SQUARE", "RED TRIANGLE", "BLUE SQUARE", "PURPLE DIAMOND", "GREEN CIRCLE" };
		captions.text = new tk2dTextMesh[types.Length];
		// Caption i sits at y 7.5 - 2.5i, the height of Dispenser i + 1: caption 0 at 7.5 lines up
		// with Dispenser 1.
		for (int i = 0; i < types.Length; i++)
			captions.text[i] = Text(Make("Caption " + (i + 1), 0, 7.5f - 2.5f * i, 0, captions.transform), types[i]);
	}

	static void HighScoreScreen()
	{
		MainCamera();
		GameObject boardText = Prefab("HighScoreText");
		boardText.AddComponent<tk2dTextMesh>();
		GameObject menu = Make("HighScoreMenu", 10, -8);
		menu.AddComponent<HighScoreMenuController>().HighScoreText = boardText.transform;
		Text(menu, "CONTINUE");
		GameObject back = Make("Back", -10, -8);
		back.transform.localScale = new Vector3(4, 1.5f, 1);
		back.AddComponent<HighScoreContinueButton>();
		back.AddComponent<MeshRenderer>();
		Text(back, "BACK");

		// The online board is the score server stand-in at SCORE_SERVER, never the scripts' address.
		string server = System.Environment.GetEnvironmentVariable("SCORE_SERVER") ?? "http://127.0.0.1:8085/";
		GameObject online = Make("OnlineHighScoreControl", 8, 0);
		HSController scores = online.AddComponent<HSController>();
		// The page names are appended straight to the server string, so it must end in a slash.
		// scores.php keeps a trailing '?' so the query can follow.
		scores.addScoreURL = server + "scores.php?";
		scores.highscoreURL = server + "display.php";
		online.AddComponent<GUIText>();
	}
}
