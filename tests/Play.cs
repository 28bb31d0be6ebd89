using System;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

// Starts the game through the host, as `dotnet run --project host` does, and reads the scene.
static class Play
{
	public static StringWriter Start()
	{
		File.Delete("playerprefs.txt");
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Program.Start();
		return output;
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }
	public static Vector3 At(string name) { return Find(name).transform.position; }
	public static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }
}

static class Level
{
	// Seeds the draws and starts the game scene, as Play on the start screen does.
	public static StringWriter Start(int seed)
	{
		StringWriter output = Play.Start();
		Program.Run("seed " + seed, "key return");
		return output;
	}

	public static void Drag(Vector3 from, float toX, float toY)
	{
		Program.Run(Mouse(from.x, from.y), "down", Mouse(toX, toY), "frames 3", "up");
	}

	public static string Mouse(float x, float y)
	{
		return string.Format(System.Globalization.CultureInfo.InvariantCulture, "mouse {0} {1}", x, y);
	}

	public static T[] All<T>() where T : Component
	{
		return (T[])Object.FindObjectsOfType(typeof(T));
	}

	public static SugarStructure Molecule { get { return Play.Get<SugarSpawner>("Sugar Spawning").currentStructure; } }
	public static string Texts { get { return Play.Get<tk2dTextMesh>("Fights Label").committedText + "/" + Play.Get<tk2dTextMesh>("Pathogen Name").committedText; } }
	public static Color Indicator { get { return Play.Find("Square Indicator").renderer.material.color; } }

	// A yellow circle from Dispenser 1 in the area, a blue circle from Dispenser 2 beside it.
	public static void BuildYellowBlue()
	{
		Drag(Play.At("Dispenser 1"), -4, 0);
		Drag(Play.At("Dispenser 2"), -1.5f, 0);
	}
}

// Floats equal to two decimals.
class Near : System.Collections.Generic.IEqualityComparer<float>
{
	public bool Equals(float a, float b) { return Math.Abs(a - b) < 0.01f; }
	public int GetHashCode(float f) { return 0; }
}
