// Stand-in for the Unity engine: a plain stand-in, not the engine. It holds the members that src/
// and the start call, and no renderer, physics or sound; PlayerLoop.cs runs its frames.
namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy (GameObject obj)
		{
			PlayerLoop.destroyed.Add (obj);
		}

		public static void DestroyImmediate (GameObject obj)
		{
			PlayerLoop.Remove (obj);
		}

		public static GameObject Instantiate (GameObject original)
		{
			return new GameObject (original.name + "(Clone)") { tag = original.tag };
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		bool activeSelf = true;
		readonly List<Component> components = new List<Component> ();

		public Transform transform { get; }

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			PlayerLoop.objects.Add (this);
		}

		/// <summary>
		/// Shown: active itself and under active parents.
		/// </summary>
		public bool active {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.active); }
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add (c);
			if (c is MonoBehaviour b) {
				PlayerLoop.behaviours.Add (b);
			}
			return c;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public Component GetComponent (string type)
		{
			return components.FirstOrDefault (c => c.GetType ().Name == type);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return PlayerLoop.objects.Where (g => g.tag == tag && g.active).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void Invoke (string methodName, float time)
		{
			PlayerLoop.invokes.Add ((this, methodName, Time.time + time));
		}
	}

	/// <summary>
	/// Positions only: no rotation or scale, so position is the sum of the local ones up the parents.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Transform parent;

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void Translate (Vector3 translation)
		{
			localPosition += translation;
		}
	}

	public record struct Vector3 (float x, float y, float z)
	{
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public override string ToString () => "(" + x + ", " + y + ", " + z + ")";
	}

	public record struct Color (float r, float g, float b, float a)
	{
		public static Color red => new Color (1, 0, 0, 1);
		public static Color green => new Color (0, 1, 0, 1);
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		internal static KeyCode down;

		public static bool GetKeyDown (KeyCode key)
		{
			return key != KeyCode.None && key == down;
		}
	}

	/// <summary>
	/// Kept in PlayerPrefs.txt in the folder the program runs in, one "key=value" a line, so saves
	/// last from one run to the next.
	/// </summary>
	public static class PlayerPrefs
	{
		const string Path = "PlayerPrefs.txt";
		static readonly Dictionary<string, int> prefs = File.Exists (Path)
			? File.ReadAllLines (Path).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1]))
			: new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue)
		{
			return prefs.TryGetValue (key, out int value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			prefs [key] = value;
			File.WriteAllLines (Path, prefs.Select (p => p.Key + "=" + p.Value));
		}
	}

	public class Material : Object
	{
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public class AudioClip : Object
	{
	}

	/// <summary>
	/// Plays nothing: it only keeps whether its clip is playing.
	/// </summary>
	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool isPlaying;

		public void Play ()
		{
			isPlaying = true;
		}

		public void Pause ()
		{
			isPlaying = false;
		}
	}
}
