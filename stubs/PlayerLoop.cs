// Stand-in for the Unity engine's player loop, for the host's part (example/ and tests): the objects
// of the scene, and frames that run Start, Update and the due Invoke calls.
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		public const float FrameTime = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)> ();
		internal static readonly List<GameObject> destroyed = new List<GameObject> ();

		/// <summary>
		/// The scene's objects, in the order they were made.
		/// </summary>
		public static IReadOnlyList<GameObject> Objects {
			get { return objects; }
		}

		/// <summary>
		/// As loading a level does: drops all objects, pending Invokes, time and the Messenger's listeners.
		/// </summary>
		public static void Reset ()
		{
			objects.Clear ();
			behaviours.Clear ();
			invokes.Clear ();
			destroyed.Clear ();
			Time.time = 0;
			Time.timeScale = 1;
			Messenger.listeners.Clear ();
		}

		/// <summary>
		/// One frame, with key down during it: Start once on each new behaviour whose object is
		/// active, Update on each active behaviour, then the Invoke calls that are due. Time moves
		/// by the frame's time times Time.timeScale.
		/// </summary>
		public static void Frame (KeyCode key = KeyCode.None)
		{
			Input.down = key;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in behaviours.Where (b => !b.started && b.gameObject.active).ToArray ()) {
				b.started = true;
				Call (b, "Start");
			}
			foreach (MonoBehaviour b in behaviours.Where (b => b.started && b.gameObject.active).ToArray ()) {
				Call (b, "Update");
			}
			foreach (var due in invokes.Where (i => i.due <= Time.time).ToArray ()) {
				invokes.Remove (due);
				Call (due.target, due.method);
			}
			destroyed.ForEach (Remove);
			destroyed.Clear ();
			Input.down = KeyCode.None;
		}

		/// <summary>
		/// Frames for that many seconds.
		/// </summary>
		public static void Wait (float seconds)
		{
			for (int i = (int)Math.Round (seconds / FrameTime); i > 0; i--) {
				Frame ();
			}
		}

		internal static void Remove (GameObject obj)
		{
			objects.Remove (obj);
			behaviours.RemoveAll (b => b.gameObject == obj);
			invokes.RemoveAll (i => i.target.gameObject == obj);
		}

		/// <summary>
		/// Finds private methods by name, as the engine does.
		/// </summary>
		static void Call (MonoBehaviour target, string method)
		{
			target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (target, null);
		}
	}
}
