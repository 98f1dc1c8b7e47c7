using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: does the engine's part. It builds the scene, then takes one command a line from
/// standard input, runs a frame after each and prints the screen.
/// </summary>
public static class Program
{

	public static void Main ()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scene.Build ();
		PlayerLoop.Frame ();
		Print ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			line = line.Trim ();
			if (line.Length == 0 || line.StartsWith ("#")) {
				continue;
			}
			Console.WriteLine ("> " + line);
			try {
				Run (line);
			} catch (Exception e) {
				Console.WriteLine ("error: " + (e.InnerException ?? e).Message);
			}
			Print ();
		}
	}

	static void Run (string line)
	{
		string[] words = line.Split (' ', 2);
		string value = words.Length > 1 ? words [1] : null;
		string[] rest = value?.Split (' ', 2);
		switch (words [0]) {
		case "key":
			PlayerLoop.Frame (Enum.Parse<KeyCode> (value));
			return;
		case "wait":
			PlayerLoop.Wait (float.Parse (value));
			return;
		case "send":
			Send (rest [0], rest.Length > 1 ? rest [1] : null);
			break;
		case "set":
			Set (rest [0], rest [1]);
			break;
		default:
			Call (words [0], value);
			break;
		}
		PlayerLoop.Frame ();
	}

	/// <summary>
	/// As its button or slider calls it.
	/// </summary>
	static void Call (string target, string value)
	{
		string[] names = target.Split ('.');
		Component c = Find (names [0]);
		MethodInfo m = names.Length == 2 ? c?.GetType ().GetMethod (names [1]) : null;
		if (m == null) {
			Console.WriteLine ("no such component, method or command: " + target);
			return;
		}
		m.Invoke (c, m.GetParameters ().Select (p => To (value, p.ParameterType)).ToArray ());
	}

	/// <summary>
	/// A slider field moves the slider; a Data field is set as the rest of the game sets it.
	/// </summary>
	static void Set (string target, string value)
	{
		string[] names = target.Split ('.');
		object owner = Find (names [0]);
		Type type = names [0] == "Data" ? typeof (Data) : owner?.GetType ();
		FieldInfo f = names.Length == 2 ? type?.GetField (names [1]) : null;
		if (f == null) {
			Console.WriteLine ("no such field: " + target);
		} else if (f.GetValue (owner) is UISlider slider) {
			slider.sliderValue = float.Parse (value);
		} else {
			f.SetValue (owner, To (value, f.FieldType));
		}
	}

	/// <summary>
	/// Broadcasts what the rest of the game sends: no value, no argument; true or false a bool; a
	/// number a float; else a string.
	/// </summary>
	static void Send (string message, string value)
	{
		if (value == null) {
			Messenger.Broadcast (message);
		} else if (bool.TryParse (value, out bool b)) {
			Messenger<bool>.Broadcast (message, b);
		} else if (float.TryParse (value, out float f)) {
			Messenger<float>.Broadcast (message, f);
		} else {
			Messenger<string>.Broadcast (message, value);
		}
	}

	static Component Find (string type)
	{
		return PlayerLoop.Objects.Select (g => g.GetComponent (type)).FirstOrDefault (c => c != null);
	}

	static object To (string value, Type type)
	{
		return type.IsEnum ? Enum.Parse (type, value) : Convert.ChangeType (value, type);
	}

	/// <summary>
	/// The state, then a line per shown object, under its parent: a label's text, a sprite's name, a
	/// slider's value, a playing sound's clip, and where it stands when moved.
	/// </summary>
	static void Print ()
	{
		Console.WriteLine ("state " + Data.YouxiZhuangTai);
		Print (null, "");
	}

	static void Print (Transform parent, string indent)
	{
		foreach (GameObject g in PlayerLoop.Objects.Where (g => g.transform.parent == parent && g.active)) {
			UILabel label = g.GetComponent<UILabel> ();
			UISprite sprite = g.GetComponent<UISprite> ();
			UISlider slider = g.GetComponent<UISlider> ();
			AudioSource audio = g.GetComponent<AudioSource> ();
			string shown = label != null ? ": " + label.text
				: sprite != null ? ": " + sprite.spriteName
				: slider != null ? ": " + slider.sliderValue
				: audio != null && audio.isPlaying ? ": playing " + audio.clip.name : "";
			string at = g.transform.localPosition == default ? "" : " at " + g.transform.position;
			Console.WriteLine (indent + g.name + shown + at);
			Print (g.transform, indent + "  ");
		}
	}

}
