// The scenes, built in code as the engine would build them when it loads the scene file: the
// objects the scripts find by name, with the fields the scene sets (see shared/scenes.md).
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("StartScreen", StartScreen);
		Engine.RegisterScene("TestLevel", TestLevel);
		Engine.RegisterScene("HighScoreScreen", HighScoreScreen);
	}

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
			GameObject option = Make(names[i], 0, 3 - 2 * i, 0, options.transform);
			startGame.sprites.Add(option.AddComponent<tk2dSprite>());
			Text(option, names[i]);
		}
		GameObject.Find("Vote").AddComponent<voteAnim>();
		startGame.scienceScreens = new List<GameObject>();
		for (int i = 1; i <= 3; i++)
		{
			GameObject page = Make("Science " + i, 0, 0);
			Text(page, "SCIENCE PAGE " + i);
			page.active = false;
			startGame.scienceScreens.Add(page);
		}
		startGame.creditsScreen = Make("Credits", 0, 100);
		Text(startGame.creditsScreen, "CREDITS");
		startGame.muteButton = Make("Mute", 12, -9);
		startGame.muteButton.AddComponent<tk2dSprite>();

		Parallax parallax = Make("Background", 0, 0, 5).AddComponent<Parallax>();
		GameObject[][] layers = new GameObject[4][];
		for (int i = 0; i < 4; i++)
		{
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

	static void TestLevel()
	{
		MainCamera();
	}

	static void HighScoreScreen()
	{
		MainCamera();
	}
}
