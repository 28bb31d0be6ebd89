// The start: under Unity the engine loads a scene and runs its frames; here the host does it,
// driven by a command script (a file, or lines typed in).
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Start runs before any script line, so every script begins on StartScreen. With a path
	/// argument the commands come from that file, otherwise from standard input, and the loop ends
	/// when the input does.
	/// </summary>
	public static void Main(string[] args)
	{
		Start();
		TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
		string line;
		while ((line = input.ReadLine()) != null)
			Run(line);
	}

	// Registers the scenes and loads StartScreen.
	public static void Start()
	{
		Engine.Reset();
		Scenes.Register();
		Run("load StartScreen");
	}

	/// <summary>
	/// Each line loses any text from '#' on and its outer spaces, and a blank result is skipped.
	/// The first word picks the command and rest is everything after it, so "type A B" also types
	/// the space. Most commands step at least one frame so the next line sees their effect.
	/// </summary>
	public static void Run(params string[] lines)
	{
		foreach (string raw in lines)
		{
			int hash = raw.IndexOf('#');
			string line = (hash < 0 ? raw : raw.Substring(0, hash)).Trim();
			if (line.Length == 0) continue;
			string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			string rest = line.Substring(words[0].Length).Trim();
			switch (words[0])
			{
				case "load": Application.LoadLevel(rest); Frames(1); break;
				case "seed": UnityEngine.Random.seed = int.Parse(rest); break;
				case "frames": Frames(int.Parse(rest)); break;
				// Seconds become whole frames: with a deltaTime of 0.02, "wait 0.5" runs 25
				// frames.
				case "wait": Frames((int)Math.Round(Number(rest) / Time.deltaTime)); break;
				case "mouse":
					// The coordinates are world units, turned into pixels through the main camera,
					// so the loaded scene needs a camera tagged MainCamera.
					Engine.SetMouse(Camera.main.WorldToScreenPoint(new Vector3(Number(words[1]), Number(words[2]), 0)));
					Frames(1);
					break;
				case "down": Engine.SetButton(true); Frames(1); break;
				case "up": Engine.SetButton(false); Frames(1); break;
				// Two frames: the engine sees the press in the first and the release in the
				// second.
				case "click": Run("down", "up"); break;
				case "key":
					// An optional count repeats the key, one frame per press, because the engine
					// clears pressed keys after every frame.
					for (int i = words.Length > 2 ? int.Parse(words[2]) : 1; i > 0; i--)
					{
						Engine.PressKey(words[1]);
						Frames(1);
					}
					break;
				case "type":
					foreach (char c in rest)
					{
						Engine.Type(c);
						Frames(1);
					}
					break;
				case "button": Engine.PressButton(rest); Frames(1); break;
				case "send": Send(words); break;
				case "show": Show(); break;
				default: Console.WriteLine("unknown command: " + line); break;
			}
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// A scene change asked for in the last frame takes effect in one more.
	static void Frames(int n)
	{
		for (int i = 0; i < n; i++) Engine.Step();
		if (Engine.LoadPending) Engine.Step();
	}

	// Read from the right: a last whole number is the argument, the word before it the method.
	static void Send(string[] words)
	{
		// For "send Main Camera Foo 3", end drops to 4, words 1 and 2 join into "Main Camera", and
		// Foo is sent 3.
		int end = words.Length, argument;
		bool hasArgument = int.TryParse(words[end - 1], out argument);
		if (hasArgument) end--;
		string objectName = string.Join(" ", words, 1, end - 2);
		GameObject target = GameObject.Find(objectName);
		if (target == null)
			Console.WriteLine("no object " + objectName);
		else if (hasArgument)
			target.SendMessage(words[end - 1], argument);
		else
			target.SendMessage(words[end - 1]);
		Frames(1);
	}

	static void Show()
	{
		foreach (GameObject go in Engine.SceneObjects())
			if (go.transform.parent == null) Show(go.transform, "");
		foreach (string drawn in Engine.GuiDrawn)
			Console.WriteLine("GUI " + drawn.Replace("\n", " / "));
	}

	/// <summary>
	/// Prints one line per object. Newlines in texts become " / " to keep it one line, and inactive
	/// children are skipped with their whole subtrees.
	/// </summary>
	static void Show(Transform t, string indent)
	{
		GameObject go = t.gameObject;
		string line = indent + go.name + " " + t.position;
		if (t.localScale.x != 1 || t.localScale.y != 1 || t.localScale.z != 1) line += " scale " + t.localScale;
		tk2dSprite sprite = go.GetComponent<tk2dSprite>();
		if (sprite != null) line += " sprite " + (sprite.spriteName ?? "-") + " " + sprite.color;
		tk2dSpriteAnimator animator = go.GetComponent<tk2dSpriteAnimator>();
		if (animator != null) line += " clip " + animator.clipPlaying;
		tk2dTextMesh text = go.GetComponent<tk2dTextMesh>();
		if (text != null) line += " text \"" + text.committedText.Replace("\n", " / ") + "\" " + text.color;
		Renderer renderer = go.GetComponent<Renderer>();
		if (renderer != null) line += " renderer " + (renderer.enabled ? "on " : "off ") + renderer.material.color;
		GUIText guiText = go.GetComponent<GUIText>();
		if (guiText != null) line += " GUIText \"" + guiText.text.Replace("\n", " / ") + "\"";
		Console.WriteLine(line);
		foreach (Transform child in t)
			if (child.gameObject.active) Show(child, indent + "  ");
	}
}
