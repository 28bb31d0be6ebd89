// Stand-in for Unity's built-in components (camera, colliders, rigidbody, joints, renderers, audio,
// GUIText), with only the members the game's scripts call. Nothing is drawn or played: renderers
// keep the values they are given and AudioSource writes a line. Not the engine itself.
using System.Collections.Generic;

namespace UnityEngine
{
	// An orthographic camera looking along +z; orthographicSize is half the visible height.
	public class Camera : Component
	{
		public float orthographicSize = 10;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.SceneObjects())
					if (go.tag == "MainCamera" && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}

		float halfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * halfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / halfWidth + 1) * Screen.width / 2, ((p.y - c.y) / orthographicSize + 1) * Screen.height / 2, p.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1)); }
	}

	public class Collider : Component
	{
		public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		public override Bounds bounds { get { return new Bounds(transform.position + center, Vector3.Scale(size, transform.lossyScale)); } }
	}

	// Mass 1; the host's frame adds force to velocity, damps it by drag and moves the transform.
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public float drag;
		public Vector3 velocity;
		internal Vector3 force;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		public void AddForce(Vector3 f) { force = force + f; }
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody;
	}

	public class FixedJoint : Joint { }

	public class SpringJoint : Joint { }

	public class Shader : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Shader shader;

		public Material(Shader shader) { this.shader = shader; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		[SerializeField] Material sharedMaterial;

		public Material material
		{
			get { return sharedMaterial ?? (sharedMaterial = new Material(null)); }
			set { sharedMaterial = value; }
		}

		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public Color startColor, endColor;
		public float startWidth, endWidth;
		public List<Vector3> positions = new List<Vector3>();

		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }

		public void SetVertexCount(int count)
		{
			while (positions.Count < count) positions.Add(new Vector3());
			positions.RemoveRange(count, positions.Count - count);
		}

		public void SetPosition(int index, Vector3 p) { positions[index] = p; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public void Play() { Debug.Log("play " + name); }
	}

	public class GUIText : Component
	{
		public string text = "";
		public int fontSize;
	}
}
