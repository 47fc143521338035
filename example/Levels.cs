// The level scenes: level0 (a small playable level), level1 (short, no restarts, the cloud-steal
// ending) and level2 (the cut scene).
using System;
using UnityEngine;


public static partial class Scenes
{
	/// <summary>
	/// Stores the three level builders under their scene names without calling them; Register in
	/// Scenes.cs runs this after the menu entries, so these keys sit beside the menu keys in the
	/// same table.
	/// </summary>
	static void RegisterLevels()
	{
		Engine.Scenes["level0"] = Level0;
		Engine.Scenes["level1"] = Level1;
		Engine.Scenes["level2"] = Level2;
	}

	/// <summary>
	/// One Kit is filled per call to Level, and the later steps (Character, Target, DeathBox,
	/// AbilityZone, Narration, Machinery, Scenery) read their prefabs and the controller and camera
	/// from it. No level shares a Kit with another.
	/// </summary>
	class Kit
	{
		public GameObject controller, cam, footprint, headSense, art, zone, plane, corner, deathEffect, shadow;
	}

	/// <summary>
	/// Solid ground: the box collider stays a non-trigger and the object is tagged "Environment"
	/// through Obj's tag argument. A call like Solid("floor", 9, -0.5f, 80, 1) gives a slab from x
	/// -31 to 49 whose top face is at y 0.
	/// </summary>
	static GameObject Solid(string name, float x, float y, float sx, float sy)
	{
		var go = Obj(name, x, y, sx, sy, "Environment");
		Add<BoxCollider>(go);
		Add<MeshRenderer>(go);
		return go;
	}

	/// <summary>
	/// Untagged trigger box used for every zone in the levels; the collider is switched to a
	/// trigger inside Add's setter, right after it is added.
	/// </summary>
	static GameObject Zone(string name, float x, float y, float sx, float sy)
	{
		var go = Obj(name, x, y, sx, sy);
		Add<BoxCollider>(go, c => c.isTrigger = true);
		Add<MeshRenderer>(go);
		return go;
	}

	/// <summary>
	/// A thin trigger at the origin, 1 wide and 0.2 high. The collider goes on the object that
	/// Engine.Prefab returns.
	/// </summary>
	static GameObject Sensor(string name)
	{
		var go = Engine.Prefab(Obj(name, sy: 0.2f));
		Add<BoxCollider>(go, c => c.isTrigger = true);
		return go;
	}

	/// <summary>
	/// Each call builds a new object with its own emitter, animator and a one-second
	/// destroyAfterTimer, so callers such as Pool get separate effects rather than one shared
	/// object.
	/// </summary>
	static GameObject Effect(string name)
	{
		var go = Engine.Prefab(Obj(name));
		Add<ParticleEmitter>(go);
		Add<ParticleAnimator>(go);
		Add<destroyAfterTimer>(go, d => d.AliveFor = 1);
		return go;
	}

	/// <summary>The objects every level holds: Controller, camera, light, sounds and prefabs.</summary>
	static Kit Level(string title, string quote, string[] characters, bool restarts, float camX, float camY)
	{
		var k = new Kit();
		// The name "standardGameCamera" is what parallaxLayer looks up with GameObject.Find in
		// Awake and Update, so renaming this camera breaks every parallax layer.
		k.cam = MainCamera("standardGameCamera", camX, camY);
		k.cam.camera.orthographicSize = 8;
		// The same lock values (left -20, right 40, bottom 3, top 12) are used for every level,
		// whatever the level's own walls are.
		Add<gameCamera>(k.cam, c => { c.leftLock = -20; c.rightLock = 40; c.bottomLock = 3; c.topLock = 12; });
		Add<aspectRatio>(k.cam);
		Add<lightSource>(Obj("lightSource", 5, 20));
		Sound("change");
		var arrow = Engine.Prefab(Obj("PlayerMarker"));
		Add<MeshRenderer>(arrow);
		var pause = Engine.Prefab(Obj("pause"));
		// Menu gets no camera here and is a pause menu. The labels and IDs pair by index:
		// resume→0, main menu→6, back→20. The background texture is set on the returned newMenu
		// after Menu's own setter has run.
		Menu(pause, null, new[] { "resume", "main menu", "back" }, new[] { 0, 6, 20 }, true).backgroundTexture = Tex("pauseBackground");
		k.footprint = Sensor("footprint");
		Add<footprintCollider>(k.footprint);
		k.headSense = Sensor("headSense");
		Add<headSenseCollider>(k.headSense);
		// Must be assigned to k.shadow before the art's shadowGenerator is added below, because
		// Add runs that setter at once and it copies k.shadow then.
		k.shadow = Engine.Prefab(Obj("shadowPlane"));
		Add<MeshFilter>(k.shadow);
		Add<MeshRenderer>(k.shadow);
		Add<shadow>(k.shadow);
		k.art = Engine.Prefab(Obj("characterArt"));
		Add<MeshRenderer>(k.art);
		Add<squashStretch>(k.art);
		Add<shadowGenerator>(k.art, s => { s.shadowPlane = k.shadow; s.isPlayer = true; s.isDynamic = true; });
		k.zone = Engine.Prefab(Obj("colorZone"));
		Add<MeshRenderer>(k.zone);
		k.plane = Engine.Prefab(Obj("triggerPlane"));
		Add<MeshRenderer>(k.plane);
		Add<triggerZonePlaneBehaviour>(k.plane);
		k.corner = Engine.Prefab(Obj("triggerCorner"));
		Add<MeshRenderer>(k.corner);
		k.deathEffect = Effect("deathEffect");
		// Built after the prefabs because the gameController setter reads arrow and pause
		// immediately. Narration, Scenery and Level1 later fetch components from this object and
		// from k.cam.
		k.controller = Obj("Controller");
		Add<gameController>(k.controller, g =>
		{
			g.charList = characters;
			g.arrowPrefab = arrow;
			g.inGamePauseMenu = pause;
			g.allowRestarts = restarts;
			g.titleText = title;
			g.quoteText = quote;
			g.quoteAuthor = "- someone";
			// The win sound gets a 2-second clip; the others use Sound's 0.5-second default.
			g.winSound = Sound("win", 2).audio;
			g.inSlot = Sound("inSlot").audio;
		});
		// Gui adds a GuiController with isGameplay true to the controller; characterTexture is
		// then set on the returned component.
		Gui(k.controller, k.cam, true).characterTexture = Tex("character");
		Add<textController>(k.controller, t => t.fonts = Fonts());
		// LevelMusic builds a fresh music prefab on each call, so every level gets its own tracks.
		Add<genericController>(k.controller, g => g.DesiredMusic = LevelMusic());
		return k;
	}

	static GameObject Character(Kit k, string name, float x, float y, Color color, Action<playerScript> set = null)
	{
		// The name is used both for the object (Level1 finds "Fish" by it) and for the three
		// sounds below, e.g. "Thomas jump".
		var go = Obj(name, x, y, tag: "Player");
		Add<BoxCollider>(go);
		Add<Rigidbody>(go);
		Add<MeshRenderer>(go);
		Add<playerScript>(go, p =>
		{
			p.characterColor = color;
			p.moveSpeed = 8;
			p.jumpStrength = 15;
			p.bounceStrength = 25;
			p.footprintPrefab = k.footprint;
			p.headSensePrefab = k.headSense;
			p.charArt = k.art;
			p.colorZoneMesh = k.zone;
			// The sounds are children of the character, so three child objects are added per
			// character.
			p.jumpSound = Sound(name + " jump", parent: go).audio;
			p.landSound = Sound(name + " land", parent: go).audio;
			p.dieSound = Sound(name + " die", parent: go).audio;
			// Runs last, so a per-character setter can overwrite any default assigned above, and
			// the shared prefabs are already in place when it runs.
			set?.Invoke(p);
		});
		return go;
	}

	/// <summary>A goal box placed with its top on the floor; it fits itself to its character.</summary>
	static void Target(string name, float x, float floorTop)
	{
		// With the default unit height, a centre at floorTop - 0.5 puts the top face on the floor:
		// floorTop 0 gives a centre at -0.5 and a top at 0.
		var t = Obj(name + "Target", x, floorTop - 0.5f);
		Add<characterTarget>(t);
		Add<LineRenderer>(Obj("shapeContainer", parent: t));
		// This child sits at its parent's local origin and is scaled to 0.2 by 0.2, because Obj
		// sets the parent before the local position.
		var trigger = Obj("targetTrigger", sx: 0.2f, sy: 0.2f, parent: t);
		Add<BoxCollider>(trigger, c => c.isTrigger = true);
		Add<targetTrigger>(trigger);
	}

	static void DeathBox(Kit k, string name, float x, float y, float sx, float sy, bool water)
	{
		// The same effect prefab serves as both deathEffect and deathEffectBang. Only the water
		// flag differs between callers.
		Add<deathBox>(Zone(name, x, y, sx, sy), d => { d.isWaterDeathBox = water; d.deathEffect = k.deathEffect; d.deathEffectBang = k.deathEffect; });
	}

	static void Level0()
	{
		// Restarts are allowed and the camera starts at (-10, 10). The three names must match the
		// Character and Target names below.
		var k = Level("level one", "every shape has its place", new[] { "Thomas", "Chris", "Sarah" }, true, -10, 10);
		Solid("floor", 9, -0.5f, 80, 1);
		// The left wall spans x -31 to -30, sharing the floor's left edge. The right wall spans
		// 47.5 to 48.5, inside the floor's right end at 49.
		Solid("leftWall", -30.5f, 5, 1, 12);
		Solid("roof", -20.5f, 7.5f, 19, 1);
		Solid("rightWall", 48, 5, 1, 10);
		// A static shadow caster: unlike the character art, isPlayer and isDynamic are not set
		// here.
		Add<shadowGenerator>(Solid("ceiling", 22, 1.55f, 3, 1), s => s.shadowPlane = k.shadow);
		// Characters are 1 high and centred at y 0.5, so they stand on the floor top at 0.
		Character(k, "Thomas", 0, 0.5f, new Color(0.9f, 0.2f, 0.2f, 1));
		Character(k, "Chris", -10, 0.5f, new Color(1, 1, 1, 1), p => p.blank = true);
		Character(k, "Sarah", -5, 0.5f, new Color(0.2f, 0.4f, 0.9f, 1), p => p.isBouncePad = true);
		Target("Thomas", 2, 0);
		Target("Chris", -8, 0);
		Target("Sarah", -3, 0);
		var effects = new[] { "blank", "doubleJump", "water", "bouncy", "invertGravity" };
		// The zones go leftward from x -13 every 3 units: -13, -16, -19, -22 and -25. Each is 2
		// wide, leaving 1-unit gaps, and spans y 0 to 7.
		for (int i = 0; i < effects.Length; i++) AbilityZone(k, effects[i], -13 - 3 * i, 3.5f, 7);
		// A second "bouncy" zone, 3 high from the floor, also named "bouncyZone", so finding it by
		// name cannot tell it from the one made in the loop.
		AbilityZone(k, "bouncy", 11, 1.5f, 3);
		// These run after Level, because each reads k.controller or k.cam components that Level
		// added.
		Narration(k);
		Machinery(k);
		Scenery(k);
		Add<cameraZone>(Zone("cameraZone", 26, 2, 2, 4));
		// The checkpoint spans x 28 to 32, and "liftTrigger2" from Machinery at x 28 overlaps its
		// left edge.
		Add<respawnTrigger>(Zone("checkpoint", 30, 2, 4, 4), r => { r.TriggerPlane = k.plane; r.TriggerCornerPlane = k.corner; });
		DeathBox(k, "deathBox", 34, 0.5f, 1, 1, false);
		DeathBox(k, "waterDeathBox", 38, 0.5f, 1, 1, true);
	}

	static void AbilityZone(Kit k, string effect, float x, float y, float height)
	{
		// The zone's name is the effect plus "Zone", and the same string becomes effectType. The
		// width is always 2.
		Add<stateChangeTrigger>(Zone(effect + "Zone", x, y, 2, height), z => { z.effectType = effect; z.TriggerPlane = k.plane; z.TriggerCornerPlane = k.corner; });
	}

	/// <summary>Captions, subtitles with voice, help text and a typed sign with its kill trigger.</summary>
	static void Narration(Kit k)
	{
		// GetComponent finds this because Level added gameController to k.controller; called on
		// another object it would return null and this line would throw.
		k.controller.GetComponent<gameController>().helpText = "arrows move, space jumps";
		// The trigger spans x 4 to 5 and y 0 to 3, like all 1 × 3 zones centred at y 1.5.
		Add<textTrigger>(Zone("helloText", 4.5f, 1.5f, 1, 3), t => { t.displayText = "this way"; t.fontNo = 1; t.spawnLocation = new Vector2(200, 200); t.lifeSpan = 2; });
		Add<subtitleTrigger>(Zone("subtitles", 6, 1.5f, 1, 3), t =>
		{
			t.subtitlesToSpawn = new[] { "first line", "second line" };
			// Voice clips are 1 second long and not parented to anything.
			t.VOToSpawn = new[] { Sound("voice1", 1), Sound("voice2", 1) };
		});
		// The sign is driven by two zones: signTrigger (x 12 to 13) and signKill (x 13 to 14) both
		// list it.
		var sign = Obj("sign", 13, 4);
		Add<TextMesh>(sign);
		// Unlike the note below, the sign starts with awake false and killsSelf false.
		Add<textAppearance>(sign, t => { t.linesOfText = new[] { "Hello there, friend." }; t.awake = false; t.killsSelf = false; t.textDuration = 3; });
		Add<textAppear>(Zone("signTrigger", 12.5f, 1.5f, 1, 3), t => t.objectsToTurnOn = new[] { sign });
		Add<textKill>(Zone("signKill", 13.5f, 1.5f, 1, 3), t => t.objectsToTurnOn = new[] { sign });
		var note = Obj("note", -20, 5);
		Add<TextMesh>(note);
		Add<textAppearance>(note, t => { t.linesOfText = new[] { "Find your shape." }; t.triggerDelay = 1; t.textDuration = 4; });
	}

	static GameObject Platform(string name, float x, float y, float sx, float sy, Action<movingObject> set)
	{
		// Tagged "MovingPlatform". The kinematic rigidbody is added before movingObject, and the
		// caller's setter runs as soon as movingObject is added.
		var go = Obj(name, x, y, sx, sy, "MovingPlatform");
		Add<BoxCollider>(go);
		Add<MeshRenderer>(go);
		Add<Rigidbody>(go, r => r.isKinematic = true);
		Add<movingObject>(go, set);
		return go;
	}

	/// <summary>
	/// Every trigger made here is the same 1 × 3 box from the floor top (y 0 to 3); only the x and
	/// the component type vary.
	/// </summary>
	static T Trigger<T>(string name, float x, Action<T> set) where T : Component => Add(Zone(name, x, 1.5f, 1, 3), set);

	/// <summary>A switch for Thomas with its own effect trigger, the platforms and patroller it and
	/// plain triggers wake, shapes that grow in, a colour change, a self-building wall, a spring
	/// block, a body with its own gravity and dark matter.</summary>
	static void Machinery(Kit k)
	{
		// Spans x 15 to 18 and y -0.2 to 0, so its top is flush with the floor top.
		var conveyor = Platform("conveyor", 16.5f, -0.1f, 3, 0.2f, m => { m.relativeLocations = new[] { new Vector2(2, 0), new Vector2(0, 0) }; m.isSticky = true; });
		var button = Obj("switchButton", 7.5f, 0.1f, 1, 0.2f);
		Add<MeshRenderer>(button);
		// One zone carries both a switchTrigger and a movingObjectTrigger, so stepping on it feeds
		// both components.
		var sw = Zone("switch", 7.5f, 0.25f, 1, 0.5f);
		Add<switchTrigger>(sw, t => { t.characterTarget = "Thomas"; t.switchObject = button; t.switchAudio = Sound("switchSound"); });
		Add<movingObjectTrigger>(sw, t => { t.isSwitch = true; t.objectsToTurnOn = new[] { conveyor }; });
		var burst = Obj("switchBurst", 7.5f, 1);
		// The burst object is created with emission off.
		Add<ParticleEmitter>(burst, e => e.emit = false);
		Add<ParticleAnimator>(burst);
		// A second zone placed exactly over "switch", with its own switchTrigger on the same
		// button but a different sound.
		var effect = Zone("switchEffect", 7.5f, 0.25f, 1, 0.5f);
		Add<switchTrigger>(effect, t => { t.characterTarget = "Thomas"; t.switchObject = button; t.switchAudio = Sound("burstSound"); });
		Add<triggerEffect>(effect, t => { t.isSwitch = true; t.EffectObject = burst; t.EffectDuration = 0.5f; });
		var lift = Platform("lift", 9, 5, 2, 0.5f, m => { m.relativeLocations = new[] { new Vector2(0, 2) }; m.looping = false; m.isMultiMove = true; m.isSticky = false; });
		var multi = Platform("multiPlatform", 12, 5, 2, 0.5f, m => { m.relativeLocations = new[] { new Vector2(3, 0), new Vector2(3, 3) }; m.looping = false; m.isMultiDirectionalMove = true; });
		var path = Obj("patrolPath");
		// The pathName string must match the patroller's pathName below. The nodes run from (10,
		// 9) to (14, 9).
		Add<iTweenPath>(path, p => { p.pathName = "patrolPath"; p.nodes.AddRange(new[] { new Vector3(10, 9, 0), new Vector3(14, 9, 0) }); });
		var guard = Obj("patrol", 8, 9);
		Add<MeshRenderer>(guard);
		// The guard is placed at (8, 9), two units left of the path's first node.
		Add<patroller>(guard, p => { p.awake = false; p.pathName = "patrolPath"; p.pathFollowTime = 2; });
		var shape = Obj("growShape", 10, 6, 2, 2);
		Add<MeshRenderer>(shape);
		Add<growInShape>(shape, g => g.scaleDuration = 0.5f);
		var block = Obj("colorBlock", 11, 6);
		Add<MeshRenderer>(block);
		Add<colorChange>(block, c => { c.targetR = 255; c.targetG = 0; c.targetB = 0; c.targetA = 255; c.timeToChange = 0.5f; });
		// The four triggers at x 9 overlap completely (x 8.5 to 9.5). liftTrigger2 at x 28 lists
		// the same lift and multi objects.
		Trigger<movingObjectTrigger>("liftTrigger", 9, t => t.objectsToTurnOn = new[] { lift, multi });
		Trigger<movingObjectTrigger>("liftTrigger2", 28, t => t.objectsToTurnOn = new[] { lift, multi });
		Trigger<movingObjectTrigger>("patrolTrigger", 9, t => { t.isPatroller = true; t.objectsToTurnOn = new[] { guard }; });
		Trigger<growInShapeTrigger>("growTrigger", 9, t => t.objectsToTurnOn = new[] { shape });
		Trigger<colorChangeTrigger>("colorTrigger", 9, t => t.objectsToChange = new[] { block });
		var piece = Engine.Prefab(Obj("wallPiece"));
		Add<MeshRenderer>(piece);
		var wall = Obj("buildWall", 44, 3, 2, 4);
		Add<MeshRenderer>(wall);
		// Both the piece size and the 2 × 4 wall size are given here.
		Add<selfBuildWall>(wall, w => { w.pieceObject = piece; w.pieceWidth = 1; w.pieceHeight = 1; w.shouldBuild = true; w.buildDelay = 1; });
		var spring = Obj("springBlock", 5, 8);
		Add<BoxCollider>(spring);
		// The initial velocity is set before springBlock is added. springBlock records its resting
		// position (5, 8) in Awake and clamps x to 4 to 6 with the default moveLimits of 1, so
		// this push of 3 per second is stopped by that clamp.
		Add<Rigidbody>(spring, r => r.velocity = new Vector3(3, 0, 0));
		Add<springBlock>(spring);
		var falling = Obj("fallingBlock", 42, 6);
		Add<BoxCollider>(falling);
		Add<Rigidbody>(falling);
		Add<localizedGravity>(falling, l => l.gravityStrength = 1);
		// No renderer or collider is added; only the component and a position of (0, 12).
		Add<darkMatter>(Obj("darkMatter", 0, 12));
	}

	/// <summary>Shadows, the parallax background, a pickup, rain, a screen fill, a skyscraper,
	/// pre-run particles and a scripted colour.</summary>
	static void Scenery(Kit k)
	{
		// Relies on Level having added gameCamera to k.cam.
		var cam = k.cam.GetComponent<gameCamera>();
		// parallaxLayer's Awake needs the "standardGameCamera" object that Level created, which is
		// why Scenery runs after Level.
		var layer = Engine.Prefab(Obj("backgroundLayer", sx: 10, sy: 10));
		Add<MeshRenderer>(layer);
		Add<parallaxLayer>(layer);
		cam.usesBackground = true;
		cam.genericParticleEffects = new[] { layer };
		var pick = Zone("pickup", 5, 4, 0.5f, 0.5f);
		Add<pickup>(pick);
		// Add returns the component, so .gameObject reaches the same object to add a renderer.
		// That renderer is added after rainScript, not before.
		Add<rainScript>(Obj("rain", 10, 10, 80, 20)).gameObject.AddComponent<MeshRenderer>();
		Add<screenFill>(Obj("screenFill", 0, 0, 80, 40)).gameObject.AddComponent<MeshRenderer>();
		Add<spinningSkyscraper>(Obj("skyscraper", 30, 10, 3, 20), s => s.delay = 3);
		var mist = Obj("mist", 20, 8);
		Add<ParticleEmitter>(mist);
		// A warm-up time of 50 with pauseOnDone set.
		Add<particlePreRun>(mist, p => { p.warmupTime = 50; p.pauseOnDone = true; });
		Add<scriptedColor>(Obj("sunset", 0, 20, 100, 10), s => s.colorSelection = new Color(1, 0.5f, 0.2f, 1)).gameObject.AddComponent<MeshRenderer>();
	}

	static void Level1()
	{
		// No restarts, and the camera starts at (10, 10).
		var k = Level("level two", "the sky takes its share", new[] { "Thomas", "Fish" }, false, 10, 10);
		// The floor spans x -25 to 45 with its top at y 0.
		Solid("floor", 10, -0.5f, 70, 1);
		// The scale is set after Character returns, replacing Obj's scale: Thomas becomes 2.5 wide
		// and 1 high.
		Character(k, "Thomas", 3, 0.5f, new Color(0.9f, 0.2f, 0.2f, 1)).transform.localScale = new Vector3(2.5f, 1, 1);
		Character(k, "Fish", -3, 0.5f, new Color(0.2f, 0.8f, 0.6f, 1), p => p.canSwim = true);
		Target("Thomas", 5, 0);
		Target("Fish", -1, 0);
		// The zone is centred at depth / 2 = 1.5, so it spans y 0 to 3 and x -16 to -11, with
		// current -2.
		Pool(k, "pool", -13.5f, 5, 3, -2);
		// The pond spans y 0 to 1 and x 10 to 14, with no current.
		Pool(k, "pond", 12, 4, 1, 0);
		// Both death boxes share the name "waterDeathBox", so finding one by name cannot tell
		// which is returned.
		DeathBox(k, "waterDeathBox", 20, 0.5f, 1, 1, true);
		DeathBox(k, "waterDeathBox", -8, 0.5f, 1, 1, true);
		var path = Obj("cloudPath");
		Add<iTweenPath>(path, p => { p.pathName = "cloudPath"; p.nodes.AddRange(new[] { new Vector3(-5, 8, 0), new Vector3(2, 3, 0), new Vector3(12, 8, 0) }); });
		var cloud = Obj("cloud", -12, 8, 3, 1);
		Add<MeshRenderer>(cloud);
		// The cloud starts at (-12, 8), off the path's first node (-5, 8).
		Add<patroller>(cloud, p => { p.awake = false; p.pathName = "cloudPath"; p.pathFollowTime = 2; });
		// These fields are set after Level's setter has run. They must follow the Character call
		// for Fish, or GameObject.Find("Fish") would return null.
		var g = k.controller.GetComponent<gameController>();
		g.isCloudSteal = true;
		g.cloudObject = cloud;
		g.characterClouded = GameObject.Find("Fish");
		g.characterDeathDelay = 0.5f;
		g.winFade = 3;
	}

	/// <summary>Water standing on the floor: surface at its top, a current, splashes.</summary>
	static void Pool(Kit k, string name, float x, float width, float depth, int current)
	{
		// With the zone centred at depth / 2 and scaled to depth, the bottom sits on the floor top
		// (y 0). Each pool makes four new effect objects.
		Add<waterTrigger>(Zone(name, x, depth / 2, width, depth), w =>
		{
			w.current = current;
			w.particleSurface = Effect("surface");
			w.particleMist = Effect("mist");
			w.smallSplash = Effect("smallSplash");
			w.largeSplash = Effect("largeSplash");
			// The splash sound is named after the pool, e.g. "pool splash".
			w.splashSound = Sound(name + " splash");
		});
	}

	static void Level2()
	{
		// No Kit is used, so this scene has no characters. The camera has the default name "Main
		// Camera" and sits at the origin.
		var cam = MainCamera();
		var controller = Obj("Controller");
		Gui(controller, cam);
		Add<genericController>(controller, g => g.DesiredMusic = CutsceneMusic());
		Add<credits>(controller, c =>
		{
			c.creditSpawnRate = 2;
			// Roles and names pair by index; the second role is an empty string.
			c.creditRole = new[] { "design", "", "music" };
			c.creditName = new[] { "the designer", "the programmer", "the composer" };
		});
		Add<popupMenu>(controller, p => p.cameraObject = cam);
		// "newMenuCredits" must match a key added in Scenes.Register.
		Add<cutsceneController>(Obj("cutscene"), c => { c.levelToLoad = "newMenuCredits"; c.cutsceneDuration = 10; });
	}

	static GameObject CutsceneMusic()
	{
		var music = Engine.Prefab(Obj("cutsceneMusic"));
		string[] names = { "strings", "piano", "choir" };
		for (int i = 0; i < names.Length; i++)
		{
			// Each track has an 8-second clip and is a child of the music object.
			var track = Sound(names[i], 8, music);
			// Only the third name, "choir", gets channel 1; "strings" and "piano" get 0.
			int channel = i == 2 ? 1 : 0;
			Add<soundLoop>(track, l => { l.channel = channel; l.soundDuration = 8; });
		}
		// Two entries, one for each channel number (0 and 1) used by the tracks above.
		Add<audioHandlerScript>(music, a => a.channelProbability = new[] { 1f, 2f });
		return music;
	}

	static GameObject LevelMusic()
	{
		var music = Engine.Prefab(Obj("levelMusic"));
		var bass = Sound("bassLoop", 8, music);
		// The chained assignment sets both loop and playOnAwake to true, on the bass track only.
		bass.audio.loop = bass.audio.playOnAwake = true;
		Add<soundLoop>(bass);
		var melody = Sound("melody", 8, music);
		Add<soundLoop>(melody);
		var drums = Sound("drums", 4, music);
		// Only the drums set soundDuration, matching their 4-second clip; the other loops keep the
		// default.
		Add<soundLoop>(drums, l => l.soundDuration = 4);
		Add<NewMusicHandler>(music, m =>
		{
			m.musicName = "levelMusic";
			m.baseTrack = bass;
			m.tracks = new[] { melody, drums };
			// Pairs with tracks by index: melody is on channel 0 and drums on channel 1.
			m.trackChannel = new[] { 0f, 1f };
			m.channelProbability = new[] { 1f, 1f };
		});
		return music;
	}
}
