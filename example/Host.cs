// The example host: does the engine's part. It builds a scene (Scenes.cs) and plays it from typed
// commands, one a line, on standard input: wait SECONDS, key NAME, point PATH, click [BUTTON], show PATH,
// turn PATH DEGREES. PATH is a name, or a path of names from a root object such as Levels/Level1/Root.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host {
	public static void Main(string[] args) {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Start(args.Length > 0 ? int.Parse(args[0]) : 0);
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			Do(line);
		}
	}

	/// <summary>Builds scene index as the engine would load it, with nothing kept from before.</summary>
	public static void Start(int scene) {
		Application.levels = Scenes.All;
		// The scene counter as the game would have it on reaching this scene.
		Controller.curSceneNum = Math.Max(scene, 1);
		Engine.Start(scene);
	}

	public static void Do(string line) {
		string[] words = line.Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0]) {
			case "wait":
				for (int i = (int)Math.Round(float.Parse(rest) / Time.deltaTime); i > 0; i--) Engine.Frame();
				break;
			case "key":
				Input.PressKey(Enum.Parse<KeyCode>(rest));
				Engine.Frame();
				break;
			case "point":
				Point(rest);
				break;
			case "click":
				int button = rest.Length > 0 ? int.Parse(rest) : 0;
				Input.PressMouse(button);
				Engine.Frame();
				Input.ReleaseMouse(button);
				Engine.Frame();
				break;
			case "show":
				Show(rest);
				break;
			case "turn":
				int cut = rest.LastIndexOf(' ');
				GameObject plank = Find(rest.Substring(0, cut));
				if (plank != null) plank.transform.rotation = Quaternion.Euler(new Vector3(0, 0, float.Parse(rest.Substring(cut + 1))));
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
	}

	public static GameObject Find(string path) {
		GameObject go = GameObject.Find(path);
		if (go == null) Console.WriteLine("no object " + path);
		return go;
	}

	/// <summary>The mouse over the centre of the object's collider, or over its position where it has none.</summary>
	static void Point(string path) {
		GameObject go = Find(path);
		Camera cam = Camera.main;
		if (go == null || cam == null) return;
		Vector3 at = go.collider != null ? go.collider.bounds.center : go.transform.position;
		Vector3 c = cam.transform.position;
		Input.mousePosition = new Vector3(at.x - c.x + Screen.width / 2, at.y - c.y + Screen.height / 2, 0);
	}

	static void Show(string path) {
		GameObject go = Find(path);
		if (go == null) return;
		Transform t = go.transform;
		Console.WriteLine(path + ": position " + t.position + " rotation " + t.rotation.eulerAngles + " scale " + t.lossyScale);
		foreach (Component c in go.GetComponents<Component>()) {
			FieldInfo[] fields = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
			Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", fields.Select(f => f.Name + "=" + Text(f.GetValue(c)))));
		}
	}

	static string Text(object value) {
		if (value is Material m) return "Material(" + Text(m.mainTexture) + ")";
		if (value is UnityEngine.Object o) return o.name;
		if (value is IEnumerable list && !(value is string)) return "[" + string.Join(", ", list.Cast<object>().Select(Text)) + "]";
		return value == null ? "null" : value.ToString();
	}
}
