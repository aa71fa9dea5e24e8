// The start: does the Unity player's part. Loads a scene, then reads commands, one a line, and
// runs at least one frame for each (see README.md).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	public static int Main(string[] args) {
		// PlayerPrefs.Save runs once, after the input ends or the engine quits.
		Run(args.Length > 0 ? args[0] : "splash", Console.In, Console.Out);
		PlayerPrefs.Save();
		return 0;
	}

	public static void Run(string scene, TextReader input, TextWriter output) {
		Scenes.Register();
		Engine.Load(scene);
		string line;
		// Once Engine.quit is set, any lines still waiting in the input are never read.
		while (!Engine.quit && (line = input.ReadLine()) != null) {
			line = line.Trim();
			if (line != "" && !line.StartsWith("#")) Command(line, output);
		}
	}

	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	public static void Command(string line, TextWriter output) {
		// Arguments are indexed without checks, so a missing one throws.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w[0]) {
			case "click":
				// The optional third word picks the nth match in tree order: "click Back 2"
				// presses the second active Back button. One frame still runs even when nothing is
				// pressed.
				var b = Find<Button>(w[1], w.Length > 2 ? int.Parse(w[2]) : 1);
				if (b == null) output.WriteLine($"no button {w[1]}");
				else if (!b.interactable) output.WriteLine($"{w[1]} is not interactable");
				else b.onClick.Invoke();
				Engine.Frame();
				break;
			case "type":
				var f = Find<InputField>(w[1], 1);
				if (f == null) output.WriteLine($"no input field {w[1]}");
				else f.text = line.Split(' ', 3).ElementAtOrDefault(2) ?? "";
				Engine.Frame();
				break;
			case "tap":
				Engine.Frame(new Vector3(F(w[1]), F(w[2]), 0));
				break;
			case "key":
				Engine.Frame(escape: w[1] == "escape");
				break;
			case "tilt":
				Input.acceleration = new Vector3(F(w[1]), F(w[2]), F(w[3]));
				Engine.Frame();
				break;
			case "wait":
				// Each frame counts as 0.02 seconds. "wait 1" runs 50 frames, and "wait 0.001"
				// rounds to 0 but still runs 1. Quitting stops the loop early.
				for (int i = Math.Max(1, (int)Math.Round(F(w[1]) / 0.02f)); i > 0 && !Engine.quit; i--) Engine.Frame();
				break;
			case "away":
				Engine.Away(F(w[1]));
				Engine.Frame();
				break;
			case "show":
				Engine.Frame();
				output.Write(Show());
				break;
			default:
				output.WriteLine($"unknown command {w[0]}");
				break;
		}
	}

	/// <summary>
	/// Skip ignores a negative count, so an n of 0 acts as 1. Objects under an inactive parent are
	/// never found, and too few matches give null.
	/// </summary>
	static T Find<T>(string name, int n) where T : Component =>
		Engine.Roots.SelectMany(Tree).Where(o => o.name == name && o.activeInHierarchy)
			.Select(o => o.GetComponent<T>()).Where(c => c != null).Skip(n - 1).FirstOrDefault();

	/// <summary>
	/// Each object comes before its children, and children come in index order; this order decides
	/// which match Find counts first.
	/// </summary>
	static System.Collections.Generic.IEnumerable<GameObject> Tree(GameObject o) {
		yield return o;
		for (int i = 0; i < o.transform.childCount; i++)
			foreach (var c in Tree(o.transform.GetChild(i).gameObject)) yield return c;
	}

	public static string Show() {
		var sb = new StringBuilder($"scene {Application.loadedLevelName}\n");
		foreach (var root in Engine.Roots) Show(root, 0, false, sb);
		foreach (var call in GUI.Calls) sb.Append(call).Append('\n');
		return sb.ToString();
	}

	static string Q(string s) => "\"" + s.Replace("\n", "\\n") + "\"";
	/// <summary>
	/// Rounds to two decimals and drops the sign of a zero: (-0.001, 2, -0.004) formats as "(-0, 2,
	/// -0)" and prints as "(0, 2, 0)".
	/// </summary>
	static string V(Vector3 v) => $"({v.x:0.##}, {v.y:0.##}, {v.z:0.##})".Replace("-0)", "0)").Replace("-0,", "0,");

	static void Show(GameObject o, int depth, bool inCanvas, StringBuilder sb) {
		// An inactive object is left out together with its whole subtree.
		if (!o.activeSelf) return;
		inCanvas |= o.GetComponent<Canvas>() != null;
		sb.Append(new string(' ', depth * 2)).Append(o.name);
		var text = o.GetComponent<Text>();
		if (text != null && text.enabled) sb.Append(' ').Append(Q(text.text));
		var field = o.GetComponent<InputField>();
		if (field != null) sb.Append(" input ").Append(Q(field.text));
		var gt = o.GetComponent<GUIText>();
		if (gt != null) sb.Append(' ').Append(Q(gt.text)).Append($" alpha {gt.color.a:0.##}");
		var button = o.GetComponent<Button>();
		if (button != null) sb.Append($" [{o.name}]").Append(button.interactable ? "" : " (not interactable)");
		var image = o.GetComponent<Image>();
		if (image != null && image.sprite != null) sb.Append(" image ").Append(image.sprite.name);
		var audio = o.GetComponent<AudioSource>();
		if (audio != null) sb.Append($" volume {audio.volume:0.##}");
		var camera = o.GetComponent<Camera>();
		if (!inCanvas && camera == null) {
			// A GUIText position is read as a screen fraction, so (0.5, 0.5) on an 800 by 600
			// screen prints at (400, 300). Other objects go through the main camera if there is
			// one; z always prints as 0.
			var cam = Camera.main;
			Vector3 p = gt != null ? Vector3.Scale(o.transform.position, new Vector3(Screen.width, Screen.height, 1))
				: cam != null ? cam.WorldToScreenPoint(o.transform.position) : o.transform.position;
			sb.Append(" at ").Append(V(new Vector3(p.x, p.y, 0))).Append(" rot ").Append(V(o.transform.eulerAngles)).Append(" scale ").Append(V(o.transform.localScale));
		}
		// Only a projection that a script assigned is printed; the built-in one is not.
		if (camera != null && camera.projectionChanged) sb.Append(" projection ").Append(camera.projectionMatrix);
		sb.Append('\n');
		for (int i = 0; i < o.transform.childCount; i++) Show(o.transform.GetChild(i).gameObject, depth + 1, inCanvas, sb);
	}
}
