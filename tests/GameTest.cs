using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a clean engine, the game's statics as at program start, and its own
// working directory (so its own PlayerPrefs.txt).
public abstract class GameTest {
	static readonly Dictionary<FieldInfo, object> statics = typeof(saveScript).Assembly.GetTypes()
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.ToDictionary(f => f, f => f.GetValue(null));

	protected readonly string dir;

	protected GameTest() {
		dir = Directory.CreateTempSubdirectory("play").FullName;
		Environment.CurrentDirectory = dir;
		foreach (var s in statics) s.Key.SetValue(null, s.Value is Array a ? a.Clone() : s.Value);
		Engine.Reset();
	}

	// Starts the program in a scene (the splash by default) and runs the commands.
	protected string Start(string commands = "", string scene = "splash") {
		var w = new StringWriter();
		Program.Run(scene, new StringReader(""), w);
		return Do(commands) + w;
	}

	protected string Do(string commands) {
		var w = new StringWriter();
		foreach (var line in commands.Split('\n').Select(l => l.Trim()).Where(l => l != ""))
			if (!Engine.quit) Program.Command(line, w);
		return w.ToString();
	}

	protected static saveScript Save => GameObject.Find("Save").GetComponent<saveScript>();
	protected static SaveFile Active => Save.saveTable[Save.activeIndex];

	// A new save, with the main menu's pop-ups closed.
	protected void NewGame(string name = "Ann") {
		Start($"wait 0.1\ntap 1 1\nwait 0.1\ntype Name {name}\nclick NewGame");
		Do("wait 0.1\nclick Close\nclick Close\nclick Close\nwait 0.1");
	}
}
