// The scenes of the game, built in code: only the objects the jobs need, with the names the
// scripts look up. Art and sound are blank placeholders.
using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The menu scenes are lambdas, so their arrays are built anew on each load.
	/// </summary>
	public static void Register()
	{
		Engine.Scenes["boot"] = Boot;
		Engine.Scenes["splashLogos"] = SplashLogos;
		// The labels and IDs pair by index, so both arrays must have the same length.
		Engine.Scenes["newMenu"] = () => NewMenu(new[] { "continue", "new game", "level select", "options", "credits", "exit" }, new[] { 0, 1, 2, 3, 4, 5 });
		Engine.Scenes["newMenuLevelSelect"] = () => NewMenu(new[] { "chapter 1", "chapter 2", "main menu" }, new[] { 10, 11, 6 });
		Engine.Scenes["newMenuOptions"] = NewMenuOptions;
		Engine.Scenes["newMenuCredits"] = NewMenuCredits;
		Engine.Scenes["menu"] = () => BoxMenu(new[] { "resume", "play", "chapters", "exit" }, new[] { "continue where you left", "start game", "pick a chapter", "leave the game" }, new[] { "resume", "play", "ChapterSelect", "exit" }, false, false);
		Engine.Scenes["ChapterSelect"] = () => BoxMenu(new[] { "back", "chapter 1", "chapter 2" }, new[] { "main menu", "the beginning", "further on" }, new[] { "menu", "LevelSelect", "LevelSelect" }, true, false);
		// One box name but eleven scene entries, the first "ChapterSelect" and the rest empty;
		// this is the only call with levels true.
		Engine.Scenes["LevelSelect"] = () => BoxMenu(new[] { "back" }, new[] { "chapter select" }, new[] { "ChapterSelect", "", "", "", "", "", "", "", "", "", "" }, false, true);
		RegisterLevels();
	}

	// Helpers: a named object with position and scale; a component with its fields set.
	static GameObject Obj(string name, float x = 0, float y = 0, float sx = 1, float sy = 1, string tag = null, GameObject parent = null)
	{
		var go = new GameObject(name);
		if (tag != null) go.tag = tag;
		// The parent is set before the local position, so x and y are relative to the parent, as
		// Target's children need.
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		// The z scale is always 1, and the z position always 0.
		go.transform.localScale = new Vector3(sx, sy, 1);
		return go;
	}

	static T Add<T>(GameObject go, Action<T> set = null) where T : Component
	{
		// The setter runs right after AddComponent and before Add returns, so the fields are in
		// place when the caller goes on, and a later setter can read objects assigned in an
		// earlier one.
		var c = go.AddComponent<T>();
		set?.Invoke(c);
		return c;
	}

	static Texture Tex(string name) => new Texture { name = name };

	static Material Mat(string name, Color color) => new Material { name = name, color = color };

	static AudioClip Clip(float length) => new AudioClip { length = length };

	static GameObject Sound(string name, float length = 0.5f, GameObject parent = null)
	{
		// Each call makes a new object even when the name repeats, as "moveSound" does across
		// menus.
		var go = Obj(name, parent: parent);
		Add<AudioSource>(go, a => a.clip = Clip(length));
		return go;
	}

	/// <summary>
	/// Four new styles on every call; no caller shares an array.
	/// </summary>
	static GUIStyle[] Fonts() => new[] { new GUIStyle(), new GUIStyle(), new GUIStyle(), new GUIStyle() };

	static GameObject MainCamera(string name = "Main Camera", float x = 0, float y = 0)
	{
		var cam = Obj(name, x, y);
		Add<Camera>(cam);
		return cam;
	}

	/// <summary>
	/// gameplay defaults to false, so only Level passes true.
	/// </summary>
	static GuiController Gui(GameObject controller, GameObject cam, bool gameplay = false) => Add<GuiController>(controller, g =>
	{
		g.cameraObject = cam;
		g.fonts = Fonts();
		g.isGameplay = gameplay;
		g.blackoutTexture = Tex("blackout");
		g.loadingTexture = Tex("loading");
		g.arrowTexture = Tex("arrow");
		g.blankModeTexture = Tex("blankMode");
	});

	static Color[] KeyColors()
	{
		var list = new Color[8];
		// Blue falls as red rises, with green fixed at 0.5: i 0 gives (0, 0.5, 1) and i 7 gives
		// (0.875, 0.5, 0.125).
		for (int i = 0; i < 8; i++) list[i] = new Color(i / 8f, 0.5f, 1 - i / 8f, 1);
		return list;
	}

	static newMenu Menu(GameObject go, GameObject cam, string[] strings, int[] ids, bool isPause) => Add<newMenu>(go, m =>
	{
		m.isPause = isPause;
		m.fonts = Fonts();
		m.keyColorList = KeyColors();
		m.menuStrings = strings;
		m.menuIDs = ids;
		m.cameraObject = cam;
		m.moveSound = Sound("moveSound", parent: go);
		m.selectSound = Sound("selectSound", parent: go);
		// The same two chapters of 10 are used for every menu.
		m.chapterLengths = new[] { 10, 10 };
		m.selectionBarTexture = Tex("selectionBar");
	});

	static void Boot()
	{
		Add<gameSetupScript>(Obj("gameSetup"));
		Add<menuBackground>(Obj("MenuBackground"));
	}

	static void SplashLogos()
	{
		var cam = MainCamera();
		Add<LogoProgression>(Obj("LogoProgression"), l =>
		{
			l.logos = new[] { Tex("logo1"), Tex("logo2") };
			l.logoDuration = new[] { 2f, 2f };
			l.logoSize = new[] { 400f, 300f };
			l.cameraObject = cam;
		});
	}

	static void NewMenu(string[] strings, int[] ids)
	{
		var cam = MainCamera();
		Add<menuCamera>(cam);
		Gui(Obj("Controller"), cam);
		var menu = Obj("menu");
		Menu(menu, cam, strings, ids, false);
		var ambience = Sound("menuAmbience", 20);
		// The chained assignment sets both loop and playOnAwake to true.
		ambience.audio.loop = ambience.audio.playOnAwake = true;
		Add<menuAmbience>(ambience);
	}

	static void NewMenuOptions()
	{
		// Builds the full menu scene first, then adds music that plays on awake, without setting
		// loop.
		NewMenu(new[] { "voice volume", "effects volume", "music volume", "main menu" }, new[] { 7, 8, 9, 6 });
		var music = Sound("menuMusic", 8);
		music.audio.playOnAwake = true;
		Add<soundLoop>(music);
	}

	static void NewMenuCredits()
	{
		var cam = MainCamera();
		Gui(Obj("Controller"), cam);
		Add<newCredits>(Obj("credits"), c =>
		{
			c.cameraObject = cam;
			c.fonts = Fonts();
			c.creditSpacing = 60;
			// The scroll speed is negative, with 60 units between credits.
			c.scrollSpeed = -100;
			c.creditRole = new[] { "design", "code", "music" };
			c.creditName = new[] { "the designer", "the programmer", "the composer" };
		});
		// Returns to "newMenu" after 12, a key registered above.
		Add<cutsceneController>(Obj("cutscene"), c => { c.levelToLoad = "newMenu"; c.cutsceneDuration = 12; });
	}

	static void BoxMenu(string[] names, string[] descriptions, string[] scenes, bool chapters, bool levels)
	{
		MainCamera();
		var controller = Obj("Controller");
		// The camera made at 585 is fetched again by its default name "Main Camera" instead of
		// keeping the return value.
		Gui(controller, GameObject.Find("Main Camera"));
		var box = Engine.Prefab(Obj("menuBox"));
		Add<MeshRenderer>(box);
		Add<menuItem>(box);
		// At least two icons are made even when there are fewer names: LevelSelect's one name
		// gives "icon0" and "icon1".
		var icons = new Material[Math.Max(names.Length, 2)];
		for (int i = 0; i < icons.Length; i++) icons[i] = Mat("icon" + i, Color.white);
		Add<menuController>(controller, m =>
		{
			m.menuBoxPrefab = box;
			m.standardColor = new Color(0.4f, 0.4f, 0.4f, 1);
			m.highlightColor = new Color(1, 0.6f, 0.2f, 1);
			m.moveSound = Sound("moveSound").audio;
			m.selectSound = Sound("selectSound").audio;
			m.menuNames = names;
			m.menuDescriptions = descriptions;
			m.menuIcons = icons;
			m.menuSceneToLoad = scenes;
			// The chapters start at 0, 10 and 20 for every box menu.
			m.ChapterFirstLevel = new[] { 0f, 10f, 20f };
			m.isChapterMenu = chapters;
			m.isLevelMenu = levels;
			m.lockedIcon = Mat("locked", Color.black);
		});
	}
}
