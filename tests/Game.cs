using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh run of the example host on its own PlayerPrefs file, with its output kept.</summary>
public sealed class Game : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	public Game(string scene = "boot", params (string key, float value)[] saved)
	{
		Engine.Reset();
		Engine.Scenes.Clear();
		Scenes.Register();
		PlayerPrefs.path = prefs;
		foreach (var (key, value) in saved) PlayerPrefs.SetFloat(key, value);
		Engine.Out = output;
		Engine.Load(scene);
	}

	public Game Do(params string[] commands)
	{
		foreach (var c in commands) Program.Run(c);
		return this;
	}

	public string Output => output.ToString();

	public string[] Labels => GUI.drawn.Where(d => d.text != null).Select(d => d.text).ToArray();

	public static T Script<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

	/// <summary>Skips a level's opening with Menu Select after the first second.</summary>
	public Game SkipOpening() => Do("wait 1.2", "press Menu Select", "wait 0.2");

	/// <summary>Starts a level and skips its opening.</summary>
	public static Game Play(string scene, params (string, float)[] saved) => new Game(scene, saved).SkipOpening();

	public static Vector3 At(string name) => GameObject.Find(name).transform.position;

	public static playerScript Player(string name) => Script<playerScript>(name);

	public void Dispose() => File.Delete(prefs);
}
