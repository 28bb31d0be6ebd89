using System;
using System.IO;
using UnityEngine;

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
