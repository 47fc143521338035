// The host: starts scene `boot` and drives the engine stand-in with commands, one a line, read from
// a file argument or standard input: wait S, hold NAME [VALUE], release NAME, press NAME [VALUE],
// load SCENE, show, show OBJECT. `#` starts a comment.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// The invariant culture makes the float and vector text written by show use '.' as the
		// decimal mark, whatever the machine's locale.
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		// Fills Engine.Scenes with the scene builders, including the "boot" entry loaded next.
		Scenes.Register();
		Engine.Load("boot");
		var input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		string line;
		while (!Engine.Quit && (line = input.ReadLine()) != null) Run(line);
	}

	public static void Run(string line)
	{
		// Everything after the first '#' is dropped, and runs of spaces count as one; a blank or
		// comment-only line does nothing.
		var words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string name = string.Join(" ", words.Skip(1));
		float value = 1;
		// A trailing number counts as the value only when there are at least three words: "hold
		// jump 0.5" gives name "jump" and value 0.5, while "hold 0.5" gives name "0.5" and value
		// 1.
		if (words.Length > 2 && float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out var v))
		{
			value = v;
			name = string.Join(" ", words.Skip(1).Take(words.Length - 2));
		}
		switch (words[0])
		{
			case "wait": Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
			case "hold": Input.Hold(name, value); break;
			case "release": Input.Release(name); break;
			// The hold lasts exactly one Engine.Frame before release.
			case "press": Input.Hold(name, value); Engine.Frame(); Input.Release(name); break;
			case "load": Engine.Load(name); break;
			case "show": if (words.Length == 1) ShowGui(); else ShowObject(name); break;
			default: Engine.Out.WriteLine("[host] unknown command: " + line); break;
		}
	}

	static void ShowGui()
	{
		// Because && binds tighter than ||, every text entry is printed. Textures are printed only
		// with alpha above 0.005 and a rectangle overlapping the area from 0 to 1600 by 0 to 800.
		foreach (var d in GUI.drawn.Where(d => d.text != null || d.texture != null && d.color.a > 0.005f && d.rect.x < 1600 && d.rect.y < 800 && d.rect.x + d.rect.width > 0 && d.rect.y + d.rect.height > 0))
			Engine.Out.WriteLine(d.text != null ? $"[gui] \"{d.text}\" at {d.rect}" + (d.style != null ? " colour " + d.style.normal.textColor : "") : $"[gui] texture {d.texture.name} at {d.rect} alpha {d.color.a:0.00}");
	}

	static void ShowObject(string name)
	{
		var go = GameObject.Find(name);
		if (go == null) { Engine.Out.WriteLine("[show] " + name + ": not found"); return; }
		var t = go.transform;
		var text = go.GetComponent<TextMesh>();
		Engine.Out.WriteLine($"[show] {name}: position {t.position} scale {t.localScale}"
			+ (go.renderer != null ? " colour " + go.renderer.material.color : "")
			+ (text != null ? " text \"" + text.text + "\"" : "") + " live");
	}
}
