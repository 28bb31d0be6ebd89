// Stand-in for Unity's runtime services (Time, Input, Screen, Application, Debug, PlayerPrefs, WWW,
// the immediate-mode GUI and the attributes the scripts use), with only the members the game's
// scripts call. Devices are plain: output goes to the console, the GUI notes what it draws.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
	public class HideInInspector : Attribute { }

	public class ExecuteInEditMode : Attribute { }

	public class SerializeField : Attribute { }

	public static class Time
	{
		/// <summary>
		/// Always 0.02 seconds in this stub, whereas Unity's deltaTime is the measured length of
		/// the last frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float time { get; internal set; }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static readonly HashSet<string> keys = new HashSet<string>();
		internal static bool buttonDown;

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }
		/// <summary>
		/// An unknown key name just gives false here, whereas Unity throws an ArgumentException for
		/// a key name it does not know.
		/// </summary>
		public static bool GetKeyDown(string name) { return keys.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key.ToString().ToLowerInvariant()); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1024 by 768 in this stub, unlike Unity, which reports the real screen or window
		/// size.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		/// <summary>
		/// Only prints the URL to the console, where Unity would open it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("open URL " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("ERROR " + message); }
	}

	// Keys live in playerprefs.txt in the working directory, a "key<TAB>value" line each.
	public static class PlayerPrefs
	{
		const string file = "playerprefs.txt";

		static Dictionary<string, string> Load()
		{
			Dictionary<string, string> prefs = new Dictionary<string, string>();
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0) prefs[line.Substring(0, tab)] = line.Substring(tab + 1);
				}
			return prefs;
		}

		static void Set(string key, string value)
		{
			Dictionary<string, string> prefs = Load();
			if (value == null) prefs.Remove(key); else prefs[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> p in prefs) lines.Add(p.Key + "\t" + p.Value);
			File.WriteAllLines(file, lines);
		}

		public static bool HasKey(string key) { return Load().ContainsKey(key); }
		public static string GetString(string key) { string v; return Load().TryGetValue(key, out v) ? v : ""; }
		public static int GetInt(string key) { int v; return int.TryParse(GetString(key), out v) ? v : 0; }
		public static void SetString(string key, string value) { Set(key, value); }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void DeleteKey(string key) { Set(key, null); }
	}

	// An HTTP GET, started at once; a coroutine that yields it resumes when it is done.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly System.Threading.Tasks.Task fetch;

		public string error { get; private set; }
		public string text { get; private set; }

		public WWW(string url) { fetch = Fetch(url); }

		async System.Threading.Tasks.Task Fetch(string url)
		{
			try
			{
				HttpResponseMessage response = await client.GetAsync(url);
				text = await response.Content.ReadAsStringAsync();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		internal void Wait() { fetch.Wait(); }

		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
	}

	public enum FontStyle { Normal, Bold }

	public enum TextAnchor { MiddleLeft, MiddleCenter, LowerRight }

	public class GUIStyle
	{
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
	}

	public class GUISkin
	{
		public GUIStyle textField = new GUIStyle();
		public GUIStyle box = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static Color color = Color.white;
		public static Color contentColor = Color.white;
	}

	public class Event
	{
		public static Event current = new Event();
		public char character;
	}

	public class GUILayoutOption { }

	// Draws nothing: each call notes what it shows this frame, a horizontal row on one line, for
	// the host's "show".
	public static class GUILayout
	{
		internal static string pressedButton;
		internal static readonly List<string> drawn = new List<string>();
		static string row;

		/// <summary>
		/// Empty here, whereas Unity's GUILayout.Space inserts that many pixels of gap into the
		/// layout.
		/// </summary>
		public static void Space(float pixels) { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { row = ""; }

		public static void EndHorizontal()
		{
			if (row.Length > 0) drawn.Add(row);
			row = null;
		}

		/// <summary>
		/// Both ignore their size argument in this stub, so no widths or heights reach the layout.
		/// </summary>
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }

		static void Note(string text)
		{
			text = text.Trim();
			if (text.Length == 0) return;
			if (row == null) drawn.Add(text); else row = (row + " " + text).Trim();
		}

		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { Note(text); }

		public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			if (Input.GetKeyDown("backspace") && text.Length > 0)
				text = text.Substring(0, text.Length - 1);
			else if (Event.current.character != '\0')
				text += Event.current.character;
			Note("[" + text + "]");
			return text;
		}

		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			Note("<" + text + ">");
			return text == pressedButton;
		}
	}
}
