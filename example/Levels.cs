// The level scenes: level0 (a small playable level), level1 (short, no restarts, the cloud-steal
// ending) and level2 (the cut scene).
using System;
using UnityEngine;

public static partial class Scenes
{
	static void RegisterLevels()
	{
		Engine.Scenes["level0"] = Level0;
		Engine.Scenes["level1"] = Level1;
	}

	class Kit
	{
		public GameObject controller, cam, footprint, headSense, art, zone, plane, corner, deathEffect;
	}

	static GameObject Solid(string name, float x, float y, float sx, float sy)
	{
		var go = Obj(name, x, y, sx, sy, "Environment");
		Add<BoxCollider>(go);
		Add<MeshRenderer>(go);
		return go;
	}

	static GameObject Zone(string name, float x, float y, float sx, float sy)
	{
		var go = Obj(name, x, y, sx, sy);
		Add<BoxCollider>(go, c => c.isTrigger = true);
		Add<MeshRenderer>(go);
		return go;
	}

	static GameObject Sensor(string name, MonoBehaviour script = null)
	{
		var go = Engine.Prefab(Obj(name, sy: 0.2f));
		Add<BoxCollider>(go, c => c.isTrigger = true);
		return go;
	}

	static GameObject Effect(string name)
	{
		var go = Engine.Prefab(Obj(name));
		Add<ParticleEmitter>(go);
		Add<ParticleAnimator>(go);
		return go;
	}

	/// <summary>The objects every level holds: Controller, camera, light, sounds and prefabs.</summary>
	static Kit Level(string title, string quote, string[] characters, bool restarts, float camX, float camY)
	{
		var k = new Kit();
		k.cam = MainCamera("standardGameCamera", camX, camY);
		k.cam.camera.orthographicSize = 8;
		Add<gameCamera>(k.cam, c => { c.leftLock = -20; c.rightLock = 40; c.bottomLock = 3; c.topLock = 12; });
		Add<aspectRatio>(k.cam);
		Add<lightSource>(Obj("lightSource", 5, 20));
		Sound("change");
		var arrow = Engine.Prefab(Obj("PlayerMarker"));
		Add<MeshRenderer>(arrow);
		var pause = Engine.Prefab(Obj("pause"));
		Menu(pause, null, new[] { "resume", "main menu", "back" }, new[] { 0, 6, 20 }, true).backgroundTexture = Tex("pauseBackground");
		k.footprint = Sensor("footprint");
		Add<footprintCollider>(k.footprint);
		k.headSense = Sensor("headSense");
		Add<headSenseCollider>(k.headSense);
		k.art = Engine.Prefab(Obj("characterArt"));
		Add<MeshRenderer>(k.art);
		Add<squashStretch>(k.art);
		k.zone = Engine.Prefab(Obj("colorZone"));
		Add<MeshRenderer>(k.zone);
		k.plane = Engine.Prefab(Obj("triggerPlane"));
		Add<MeshRenderer>(k.plane);
		k.corner = Engine.Prefab(Obj("triggerCorner"));
		Add<MeshRenderer>(k.corner);
		k.deathEffect = Effect("deathEffect");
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
			g.winSound = Sound("win", 2).audio;
			g.inSlot = Sound("inSlot").audio;
		});
		Gui(k.controller, k.cam, true).characterTexture = Tex("character");
		Add<textController>(k.controller, t => t.fonts = Fonts());
		return k;
	}

	static GameObject Character(Kit k, string name, float x, float y, Color color, Action<playerScript> set = null)
	{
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
			p.jumpSound = Sound(name + " jump", parent: go).audio;
			p.landSound = Sound(name + " land", parent: go).audio;
			p.dieSound = Sound(name + " die", parent: go).audio;
			set?.Invoke(p);
		});
		return go;
	}

	/// <summary>A goal box placed with its top on the floor; it fits itself to its character.</summary>
	static void Target(string name, float x, float floorTop)
	{
		var t = Obj(name + "Target", x, floorTop - 0.5f);
		Add<characterTarget>(t);
		Add<LineRenderer>(Obj("shapeContainer", parent: t));
		var trigger = Obj("targetTrigger", sx: 0.2f, sy: 0.2f, parent: t);
		Add<BoxCollider>(trigger, c => c.isTrigger = true);
		Add<targetTrigger>(trigger);
	}

	static void DeathBox(Kit k, string name, float x, float y, float sx, float sy, bool water)
	{
		Add<deathBox>(Zone(name, x, y, sx, sy), d => { d.isWaterDeathBox = water; d.deathEffect = k.deathEffect; d.deathEffectBang = k.deathEffect; });
	}

	static void Level0()
	{
		var k = Level("level one", "every shape has its place", new[] { "Thomas", "Chris", "Sarah" }, true, -10, 10);
		Solid("floor", 10, -0.5f, 70, 1);
		Solid("leftWall", -16, 5, 1, 10);
		Solid("rightWall", 40, 5, 1, 10);
		Solid("ceiling", 13, 1.55f, 3, 1);
		Character(k, "Thomas", 0, 0.5f, new Color(0.9f, 0.2f, 0.2f, 1));
		Character(k, "Chris", -5, 0.5f, new Color(1, 1, 1, 1), p => p.blank = true);
		Character(k, "Sarah", -10, 0.5f, new Color(0.2f, 0.4f, 0.9f, 1), p => p.isBouncePad = true);
		Target("Thomas", 2, 0);
		Target("Chris", -3, 0);
		Target("Sarah", -8, 0);
		Add<cameraZone>(Zone("cameraZone", 17, 2, 2, 4));
		Add<respawnTrigger>(Zone("checkpoint", 21, 2, 4, 4), r => { r.TriggerPlane = k.plane; r.TriggerCornerPlane = k.corner; });
		DeathBox(k, "deathBox", 25, 0.5f, 1, 1, false);
		DeathBox(k, "waterDeathBox", 29, 0.5f, 1, 1, true);
	}

	static void Level1()
	{
		var k = Level("level two", "the sky takes its share", new[] { "Thomas", "Fish" }, false, 10, 10);
		Solid("floor", 10, -0.5f, 70, 1);
		Character(k, "Thomas", 3, 0.5f, new Color(0.9f, 0.2f, 0.2f, 1));
		Character(k, "Fish", -3, 0.5f, new Color(0.2f, 0.8f, 0.6f, 1), p => p.canSwim = true);
		Target("Thomas", 5, 0);
		Target("Fish", -1, 0);
		DeathBox(k, "waterDeathBox", 9, 0.5f, 1, 1, true);
		DeathBox(k, "waterDeathBox", -8, 0.5f, 1, 1, true);
		var path = Obj("cloudPath");
		Add<iTweenPath>(path, p => { p.pathName = "cloudPath"; p.nodes.AddRange(new[] { new Vector3(-5, 8, 0), new Vector3(2, 3, 0), new Vector3(12, 8, 0) }); });
		var cloud = Obj("cloud", -12, 8, 3, 1);
		Add<MeshRenderer>(cloud);
		Add<patroller>(cloud, p => { p.awake = false; p.pathName = "cloudPath"; p.pathFollowTime = 2; });
		var g = k.controller.GetComponent<gameController>();
		g.isCloudSteal = true;
		g.cloudObject = cloud;
		g.characterClouded = GameObject.Find("Fish");
		g.characterDeathDelay = 0.5f;
		g.winFade = 3;
	}
}
