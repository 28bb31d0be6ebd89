// Stand-in for the Unity player loop: the host-facing part of the Unity stand-in. It keeps the scene
// registry and the objects, copies objects for Instantiate, sends messages by name and runs one
// frame at a time with the input the host sets. Not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		internal static string pendingLevel;
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		static bool buttonHeld, buttonWasHeld;
		static Collider mouseTarget;
		static char typed;

		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float time;

			public Invocation(MonoBehaviour target, string method, float time) { this.target = target; this.method = method; this.time = time; }
		}

		// Forgets every object, scene, pending call and input, and sets the clock to 0.
		public static void Reset()
		{
			ClearScene();
			scenes.Clear();
			pendingLevel = null; buttonHeld = buttonWasHeld = false; typed = '\0';
			Time.time = 0;
			Input.mousePosition = new Vector3();
		}

		// Scenes get their build index in the order they are registered.
		public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		// A prefab and its children stay out of the scene: only Instantiate copies them.
		public static void MarkPrefab(GameObject go) { go.prefab = true; }

		// The active objects of the scene, in the order they were made.
		public static List<GameObject> SceneObjects()
		{
			return objects.FindAll(go => go.activeInHierarchy);
		}

		public static bool LoadPending { get { return pendingLevel != null; } }
		public static IList<string> GuiDrawn { get { return GUILayout.drawn.AsReadOnly(); } }
		public static void SetMouse(Vector3 pixels) { Input.mousePosition = pixels; }
		public static void SetButton(bool held) { buttonHeld = held; }
		public static void PressKey(string name) { Input.keys.Add(name); }
		public static void Type(char c) { typed = c; }
		public static void PressButton(string label) { GUILayout.pressedButton = label; }

		public static void Step()
		{
			Time.time += Time.deltaTime;
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
			Input.buttonDown = buttonHeld && !buttonWasHeld;

			foreach (GameObject go in SceneObjects())
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.started && !mb.destroyed)
					{
						mb.started = true;
						Call(mb, "Start", null);
					}
				}

			// FixedUpdate and the rigidbody step run exactly once per Step with fixedDeltaTime,
			// unlike Unity, which runs as many fixed steps as the elapsed time needs, possibly
			// none.
			SendToStarted("FixedUpdate");
			foreach (GameObject go in SceneObjects())
			{
				Rigidbody body = go.GetComponent<Rigidbody>();
				if (body == null) continue;
				if (!body.isKinematic)
				{
					body.velocity = (body.velocity + body.force * Time.fixedDeltaTime) * Mathf.Clamp01(1 - body.drag * Time.fixedDeltaTime);
					body.position = body.position + body.velocity * Time.fixedDeltaTime;
				}
				body.force = new Vector3();
			}

			if (Input.buttonDown)
			{
				mouseTarget = Raycast();
				if (mouseTarget) mouseTarget.gameObject.SendMessage("OnMouseDown");
			}
			else if (buttonHeld && mouseTarget)
				mouseTarget.gameObject.SendMessage("OnMouseDrag");
			else if (!buttonHeld && buttonWasHeld && mouseTarget)
				mouseTarget.gameObject.SendMessage("OnMouseUp");
			buttonWasHeld = buttonHeld;

			SendToStarted("Update");

			foreach (Invocation inv in invokes.ToArray())
				if (Time.time >= inv.time - 0.001f)
				{
					invokes.Remove(inv);
					if (inv.target) Call(inv.target, inv.method, null);
				}
			// A yielded WWW is waited for within the same frame, and any other yielded value
			// resumes on the next frame, unlike Unity, which waits out a WaitForSeconds.
			foreach (KeyValuePair<MonoBehaviour, IEnumerator> routine in coroutines.ToArray())
			{
				coroutines.Remove(routine);
				if (!routine.Key) continue;
				WWW www = routine.Value.Current as WWW;
				if (www != null) www.Wait();
				if (routine.Value.MoveNext()) coroutines.Add(routine);
			}

			Event.current.character = typed;
			GUILayout.drawn.Clear();
			SendToStarted("OnGUI");

			foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
			destroyQueue.Clear();
			Input.keys.Clear();
			Input.buttonDown = false;
			typed = '\0';
			Event.current.character = '\0';
			GUILayout.pressedButton = null;
		}

		static void Load(string name)
		{
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0)
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			ClearScene();
			scenes[index].Value();
			foreach (GameObject go in SceneObjects()) go.SendMessage("OnLevelWasLoaded", index);
		}

		// Every object goes, with its pending destroys, invokes, coroutines and mouse target.
		static void ClearScene()
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			objects.Clear(); destroyQueue.Clear(); invokes.Clear(); coroutines.Clear();
			mouseTarget = null;
		}

		static Collider Raycast()
		{
			Camera cam = Camera.main;
			if (cam == null) return null;
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			Collider nearest = null;
			float best = float.PositiveInfinity, distance;
			foreach (GameObject go in SceneObjects())
				foreach (Component c in go.components)
				{
					Collider col = c as Collider;
					if (col != null && col.bounds.IntersectRay(ray, out distance) && distance < best)
					{
						best = distance;
						nearest = col;
					}
				}
			return nearest;
		}

		static void SendToStarted(string message)
		{
			foreach (GameObject go in SceneObjects())
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.started && !mb.destroyed && go.activeInHierarchy) Call(mb, message, null);
				}
		}

		// Calls the named method, whatever its access, declared on the component's class or a base.
		internal static void Call(Component c, string name, object value)
		{
			if (!(c is MonoBehaviour)) return;
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(c.GetType(), name);
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (Type t = c.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
						if (m.Name == name && m.GetParameters().Length <= 1) { method = m; break; }
				methods[key] = method;
			}
			if (method == null) return;
			try
			{
				method.Invoke(c, method.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}

		/// <summary>
		/// Neither the rotation argument nor the source's rotation reaches the copy, unlike Unity's
		/// Instantiate.
		/// </summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position ?? source.transform.position;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.selfActive = source.selfActive;
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
				if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
			foreach (Transform child in source.transform) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		// Public and [SerializeField] fields are copied, references into the copied hierarchy
		// pointing to their copies; private fields keep their initial values.
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if ((!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType))
						continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object mapped;
			if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out mapped) ? mapped : o;
			IList list = value as IList;
			if (list == null) return value;
			IList copy = value is Array ? Array.CreateInstance(value.GetType().GetElementType(), list.Count) : (IList)Activator.CreateInstance(value.GetType());
			for (int i = 0; i < list.Count; i++)
				if (value is Array) copy[i] = Remap(list[i], map); else copy.Add(Remap(list[i], map));
			return copy;
		}

		/// <summary>
		/// No OnDisable or OnDestroy message is sent to the destroyed behaviours, unlike Unity.
		/// </summary>
		static void DestroyNow(Object o)
		{
			GameObject go = o as GameObject;
			if (go == null)
			{
				Component c = o as Component;
				if (c == null || c.destroyed) return;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			if (go.destroyed) return;
			go.transform.parent = null;
			DestroyTree(go);
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform) DestroyTree(child.gameObject);
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			objects.Remove(go);
		}
	}
}
