/*
 * Plays the levels and cut scene through scripted input and checks the game world: character
 * abilities from zones, gravity, water, switches and triggers, moving platforms, narration text,
 * music and scenery effects. The members imported from Game (Play, Player, At, Script) are called
 * unqualified. Player reads a character's script, At reads an object's position and Script fetches
 * a component by object name. Input commands such as "press 2" change which character the movement
 * keys drive, so later asserts name that character (Chris, Fish or Thomas). Timings in the
 * commands are tuned to the level layouts, so moving an object in a level can shift which zone or
 * trigger a walk reaches.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class WorldTests
{
	/// <summary>
	/// Follows the spawned art hierarchy (characterArt clone, then colorZone clone) to the tint
	/// shown on a character.
	/// </summary>
	static Color ZoneColour(string name) => Player(name).transform.Find("characterArt(Clone)").Find("colorZone(Clone)").renderer.material.color;

	[Fact]
	public void BlankCharacterTakesAZonesAbilityAndColourAndDoubleJumps()
	{
		using var g = Play("level0");
		var tile = GameObject.Find("doubleJumpZone").transform.Find("triggerPlane(Clone)");
		// Chris starts blank, so walking left into the double jump zone gives him that ability and
		// the zone's purple tint, plays the change sound and pulses the zone's trigger tile past
		// scale 2.1.
		g.Do("press 2", "hold Movement -1", "wait 0.78", "release Movement", "wait 0.1");
		Assert.True(Player("Chris").doubleJump);
		Assert.Equal(new Color(0.318f, 0.18f, 0.475f, 1), ZoneColour("Chris"));
		Assert.True(tile.localScale.x > 2.1f);
		Assert.Contains("[sound] change", g.Output);
		// The jump is held, released, then pressed again in the air. The second jump plays at
		// pitch 2 and sets an upward speed of exactly 15.
		g.Do("hold Jump", "wait 0.2", "release Jump", "wait 0.1", "press Jump");
		Assert.Equal(2f, Player("Chris").jumpSound.pitch);
		Assert.Equal(15f, GameObject.Find("Chris").rigidbody.velocity.y, 3);
	}

	[Fact]
	public void ZonesLeaveNonBlankCharactersAndTheCurrentStateAlone()
	{
		using var g = Play("level0");
		// Thomas walks right through a zone, and the change sound is heard, yet he does not become
		// a bounce pad. Chris then walks only 0.4 seconds, ending between x -14 and -12, and stays
		// white.
		g.Do("hold Movement 1", "wait 1.4", "release Movement", "wait 0.1");
		Assert.Contains("[sound] change", g.Output);
		Assert.False(Player("Thomas").isBouncePad);
		g.Do("press 2", "hold Movement -1", "wait 0.4", "release Movement", "wait 0.1");
		Assert.InRange(At("Chris").x, -14f, -12f);
		Assert.Equal(new Color(1, 1, 1, 1), ZoneColour("Chris"));
	}

	[Fact]
	public void InvertedGravityFlipsTheSensorsAndTheCharacterFallsUp()
	{
		using var g = Play("level0");
		g.Do("press 2", "hold Movement -1", "wait 1.9", "release Movement", "wait 0.8");
		// With gravity direction 1 the foot and head sensors swap sides (foot at +0.5, head at
		// -0.5), and Chris comes to rest against a surface at y 6.5. Walking back right restores
		// direction -1 and the floor height 0.5.
		Assert.Equal(1, Player("Chris").gravityDirection);
		Assert.Equal(0.5f, GameObject.Find("Chris").transform.Find("footprint").localPosition.y);
		Assert.Equal(-0.5f, GameObject.Find("Chris").transform.Find("headSense").localPosition.y);
		Assert.Equal(6.5f, At("Chris").y, 3);
		g.Do("hold Movement 1", "wait 1", "release Movement", "wait 0.5");
		Assert.Equal(-1, Player("Chris").gravityDirection);
		Assert.Equal(0.5f, At("Chris").y, 3);
	}

	[Fact]
	public void WaterBuoysSwimmersPushesThemAndSplashes()
	{
		using var g = Play("level1", ("resumeLevel", 1));
		var pond = At("pond").y;
		// Fish enters the pool, so the small splash and the pool sound play, and buoyancy lifts
		// Fish above y 2.
		g.Do("press 2", "hold Movement -1", "wait 1.3", "release Movement");
		Assert.Contains("[sound] pool splash", g.Output);
		Assert.NotNull(GameObject.Find("smallSplash(Clone)"));
		Assert.True(At("Fish").y > 2);
		var x = At("Fish").x;
		for (int jumps = 0; jumps < 2; jumps++)
		{
			// The loop waits up to 100 steps of 0.02 seconds (2 seconds) for Fish to be in water
			// and off the ground, so each jump starts while swimming. Each swimming jump must give
			// exactly 15 upward.
			for (int i = 0; i < 100 && !(Player("Fish").inWater && !Player("Fish").grounded); i++) g.Do("wait 0.02");
			g.Do("press Jump");
			Assert.Equal(15f, GameObject.Find("Fish").rigidbody.velocity.y, 3);
		}
		g.Do("wait 1.5");
		// A current carries Fish more than 0.3 left within 1.5 seconds, and the splash also moves
		// the pond surface.
		Assert.True(At("Fish").x < x - 0.3f);
		Assert.NotEqual(pond, At("pond").y);
	}

	[Fact]
	public void NonSwimmersSinkAndWideOnesSplashLarge()
	{
		using var g = Play("level1", ("resumeLevel", 1));
		// Thomas cannot swim and is wide, so he triggers the pond sound and the large splash. A
		// jump in water leaves him sinking at -14 instead of rising.
		g.Do("hold Movement 1", "wait 1.1", "release Movement", "wait 0.1");
		Assert.Contains("[sound] pond splash", g.Output);
		Assert.NotNull(GameObject.Find("largeSplash(Clone)"));
		g.Do("press Jump", "wait 0.02");
		Assert.Equal(-14f, GameObject.Find("Thomas").rigidbody.velocity.y, 3);
	}

	[Fact]
	public void SwitchAndTriggersWakeTheLevelMachinery()
	{
		using var g = Play("level0");
		// Before any trigger fires, the wall pieces are already spawned but the finished wall is
		// hidden.
		Assert.NotNull(GameObject.Find("wallPiece(Clone)"));
		Assert.False(GameObject.Find("buildWall").renderer.enabled);
		g.Do("hold Movement 1", "wait 1.2", "release Movement", "wait 0.5");
		Assert.Contains("[sound] switchSound", g.Output);
		// Pressing the switch flattens the button to height 0, turns it black and tints the
		// burst's third colour with the presser's colour. The conveyor, patrol, grow shape and
		// colour block all react at once.
		Assert.Equal(0f, GameObject.Find("switchButton").transform.localScale.y);
		Assert.Equal(new Color(0, 0, 0, 1), GameObject.Find("switchButton").renderer.material.color);
		Assert.Equal(Player("Thomas").characterColor, GameObject.Find("switchBurst").GetComponent<ParticleAnimator>().colorAnimation[2]);
		Assert.NotNull(GameObject.Find("switch"));
		Assert.True(At("conveyor").x > 16.5f);
		Assert.True(At("patrol").x > 8);
		Assert.Equal(new Vector3(2, 2, 1), GameObject.Find("growShape").transform.localScale);
		Assert.Equal(new Color(1, 0, 0, 1), GameObject.Find("colorBlock").renderer.material.color);
		g.Do("wait 0.6");
		// The lift and the multi-step platform take their first step (lift to 7, platform to y 5)
		// and, after a second trigger further right, their next one (9 and y 8).
		Assert.Equal(7f, At("lift").y, 3);
		Assert.Equal(new Vector3(15, 5, 0), At("multiPlatform"));
		g.Do("hold Movement 1", "wait 2.5", "release Movement", "wait 1.5");
		Assert.Equal(9f, At("lift").y, 3);
		Assert.Equal(new Vector3(15, 8, 0), At("multiPlatform"));
		// Waking the platform once more brings it from y 8 back to y 5, so its list of stops wraps
		// around. By then the wall is shown, the falling block rests at about 0.5 and the spring
		// block has moved to x 4 to 6.
		Script<movingObject>("multiPlatform").WakeMeUp();
		g.Do("wait 1.5");
		Assert.Equal(new Vector3(15, 5, 0), At("multiPlatform"));
		Assert.True(GameObject.Find("buildWall").renderer.enabled);
		Assert.Equal(0.5f, At("fallingBlock").y, 2);
		Assert.InRange(At("springBlock").x, 4f, 6f);
		Assert.Null(GameObject.Find("darkMatter"));
	}

	[Fact]
	public void StickyPlatformCarriesItsRider()
	{
		using var g = Play("level0");
		// After 2.34 seconds Thomas stands on the sticky platform. Over the next 1.8 seconds it
		// carries him 2 units left without input.
		g.Do("hold Movement 1", "wait 2.34", "release Movement");
		var x = At("Thomas").x;
		Assert.InRange(x, 17.5f, 19.5f);
		g.Do("wait 1.8");
		Assert.Equal(x - 2, At("Thomas").x, 1);
	}

	[Fact]
	public void OneShotTriggersFireOnce()
	{
		using var g = Play("level0");
		// Thomas walks over the lift's trigger, back off it and on again. The lift stays at its
		// first stop of 7, and the grow trigger is destroyed after firing.
		g.Do("hold Movement 1", "wait 1.2", "release Movement", "wait 1.5", "hold Movement -1", "wait 0.5", "release Movement", "hold Movement 1", "wait 0.5", "release Movement", "wait 1.5");
		Assert.Equal(7f, At("lift").y, 3);
		Assert.Null(GameObject.Find("growTrigger"));
	}

	[Fact]
	public void NarrationShowsCaptionsSubtitlesHelpAndTypedText()
	{
		using var g = Play("level0");
		Assert.Contains("arrows move, space jumps", g.Labels);
		g.Do("hold Movement 1", "wait 0.6", "wait 0.02");
		Assert.Contains("this way", g.Labels);
		// The caption's drawn width grows while it is shown and is gone 2.5 seconds later. The
		// note types its line and is destroyed after another 4 seconds.
		var width = GUI.drawn.First(d => d.text == "this way").rect.width;
		g.Do("wait 0.2", "release Movement");
		Assert.True(GUI.drawn.First(d => d.text == "this way").rect.width > width);
		Assert.Contains("first line", g.Labels);
		g.Do("wait 2.5");
		Assert.DoesNotContain("this way", g.Labels);
		Assert.Equal("Find your shape. \n", GameObject.Find("note").GetComponent<TextMesh>().text);
		g.Do("wait 4");
		Assert.Null(GameObject.Find("note"));
	}

	[Fact]
	public void TypedWordsShowATypoFirstAndPauseLongerAfterPunctuation()
	{
		using var g = Play("level0");
		g.Do("hold Movement 1", "wait 1.56", "release Movement");
		var seen = new List<(float time, string text)>();
		// Samples the sign text every 0.02 seconds and keeps only the changes, each with its time,
		// to rebuild the typing sequence.
		for (int i = 0; i < 60; i++)
		{
			g.Do("wait 0.02");
			var text = GameObject.Find("sign").GetComponent<TextMesh>().text;
			if (seen.Count == 0 || seen[seen.Count - 1].text != text) seen.Add((Time.time, text));
		}
		Assert.Equal("Hello there, friend. \n", seen.Last().text);
		// A typo shows as a text that starts with "Hello " but is not a prefix of the final line,
		// so it must be typed and then erased.
		Assert.Contains(seen, s => s.text.StartsWith("Hello ") && s.text != "Hello " && !"Hello there, friend. \n".StartsWith(s.text));
		float When(string text) => seen.First(s => s.text == text).time;
		// The time from "Hello there, " to the finished sentence must exceed twice the time from
		// "Hello " to "Hello there, ".
		Assert.True(When("Hello there, friend. ") - When("Hello there, ") > 2 * (When("Hello there, ") - When("Hello ")));
	}

	[Fact]
	public void TextKillErasesTheTypedText()
	{
		using var g = Play("level0");
		// About 2 seconds after the typing ends the text is complete, and the sign is destroyed 2
		// seconds after that.
		g.Do("hold Movement 1", "wait 1.75", "release Movement", "wait 2");
		Assert.Equal("Hello there, friend. \n", GameObject.Find("sign").GetComponent<TextMesh>().text);
		g.Do("wait 2");
		Assert.Null(GameObject.Find("sign"));
	}

	[Fact]
	public void SubtitlesPlayInQueueOrderWhileTheMusicDips()
	{
		using var g = Play("level0");
		var music = GameObject.Find("audioHandler").transform.Find("bassLoop").audio;
		Assert.Equal(1f, music.volume, 3);
		g.Do("hold Movement 1", "wait 0.78", "release Movement", "wait 0.5");
		Assert.Contains("first line", g.Labels);
		// While a subtitle line plays, the bass loop dips from 1 to 0.2. The second line waits
		// until the first is done, and the volume returns to 1 once the queue is empty.
		Assert.Equal(0.2f, music.volume, 2);
		Assert.DoesNotContain("[sound] voice2", g.Output);
		g.Do("wait 2.6");
		Assert.Contains("second line", g.Labels);
		Assert.True(g.Output.IndexOf("[sound] voice1") < g.Output.IndexOf("[sound] voice2"));
		g.Do("wait 5");
		Assert.Equal(1f, music.volume, 2);
	}

	[Fact]
	public void MusicPlaysTracksOnBarsAndGoesOnIntoTheNextLevelUntilOtherMusicReplacesIt()
	{
		using var g = Play("level0");
		var handler = GameObject.Find("audioHandler");
		Assert.True(handler.transform.Find("bassLoop").audio.isPlaying);
		g.Do("wait 4.2");
		// Splitting on the drums tag gives more than two parts only if drums played at least twice
		// in 4.2 seconds.
		Assert.True(g.Output.Split("[sound] drums").Length > 2);
		// Each of the three characters walks right 0.3 seconds to reach the exit, which loads
		// level1. There the same audio handler carries on, still playing its loop.
		g.Do("hold Movement 1", "wait 0.3", "release Movement", "press 2", "hold Movement 1", "wait 0.3", "release Movement", "press 3", "hold Movement 1", "wait 0.3", "release Movement", "wait 1.2");
		Assert.Contains("[scene] level1", g.Output);
		Assert.Same(handler, GameObject.Find("audioHandler"));
		Assert.True(handler.transform.Find("bassLoop").audio.isPlaying);
		g.Do("load level2", "wait 1.5");
		// level2 brings its own music, so the old handler is destroyed, and Unity's overloaded
		// equality then compares it equal to null.
		Assert.True(handler == null);
		Assert.NotNull(GameObject.Find("audioHandler").GetComponent<audioHandlerScript>());
		Assert.True(g.Output.Contains("[sound] strings") || g.Output.Contains("[sound] piano"));
		// Halfway through a one-second fade-down, the listener volume lies between 0.4 and 0.6.
		Script<audioHandlerScript>("audioHandler").FadeDown(1f);
		g.Do("wait 0.5");
		Assert.InRange(AudioListener.volume, 0.4f, 0.6f);
	}

	[Fact]
	public void MenuSoundsPlayAndTheAmbienceOutlivesItsScene()
	{
		using var g = new Game("newMenu");
		g.Do("wait 0.1", "load newMenuOptions");
		// Loading the options menu over the main menu leaves two ambience scripts alive, and the
		// menu music keeps playing.
		Assert.Equal(2, Engine.Find<menuAmbience>().Count());
		Assert.Contains("[sound] menuAmbience", g.Output);
		Assert.True(GameObject.Find("menuMusic").audio.isPlaying);
	}

	[Fact]
	public void CutSceneRollsCreditsPausesAndReturnsToTheCreditsMenu()
	{
		using var g = new Game("level2");
		g.Do("wait 2.5");
		Assert.Contains("design", g.Labels);
		Assert.Contains("the designer", g.Labels);
		g.Do("wait 2");
		Assert.Contains("the programmer", g.Labels);
		// No empty label may be drawn, so blank credit rows are skipped.
		Assert.DoesNotContain("", g.Labels);
		g.Do("press Pause", "wait 1");
		// Pause sets the time scale to 0, which freezes the scroll. A second Pause restores the
		// scale to 1 before the cut scene ends in the credits menu.
		Assert.Equal(0f, Time.timeScale);
		var y = GUI.drawn.First(d => d.text == "design").rect.y;
		g.Do("wait 1");
		Assert.Equal(y, GUI.drawn.First(d => d.text == "design").rect.y);
		g.Do("press Pause", "wait 6");
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("[scene] newMenuCredits", g.Output);
	}

	[Fact]
	public void SceneryThrowsShadowsScrollsAndAnimates()
	{
		using var g = new Game("level0");
		// The light is moved before the opening is skipped, so the shadows are built from this
		// position.
		GameObject.Find("lightSource").transform.position = new Vector3(20.5f, 20, 0);
		g.SkipOpening();
		var shadows = GameObject.Find("Controller").transform.Cast<Transform>().Where(t => t.name == "shadowPlane(Clone)").ToList();
		Assert.Equal(4, shadows.Count);
		// At least one of the four shadow meshes must reach sideways, and no vertex height may be
		// infinite or NaN.
		Assert.Contains(shadows, s => s.GetComponent<MeshFilter>().mesh.vertices.Any(v => v.x != 0));
		Assert.All(shadows, s => Assert.All(s.GetComponent<MeshFilter>().mesh.vertices, v => Assert.True(float.IsFinite(v.y))));
		var layers = Engine.Find<parallaxLayer>().ToList();
		Assert.NotEmpty(layers);
		Assert.All(layers, l => Assert.InRange(l.relativeMove, 0.2f, 0.8f));
		var layer = layers[0].transform.position.x;
		var pickupScale = GameObject.Find("pickup").transform.localScale.x;
		g.Do("hold Movement 1", "wait 2.5", "release Movement", "wait 1.5");
		Assert.NotEqual(layer, layers[0].transform.position.x);
		Assert.NotEqual(pickupScale, GameObject.Find("pickup").transform.localScale.x);
		Assert.NotEqual(0f, GameObject.Find("rain").renderer.material.offsets["_MainTex"].y);
		// Each parallax layer moves at 0.2 to 0.8 of the camera's speed. The screen fill shows one
		// 24th of its texture per frame, and the mist is pre-simulated for 50 seconds and then
		// disabled.
		Assert.Equal(1f / 24, GameObject.Find("screenFill").renderer.material.scales["_MainTex"].x, 4);
		Assert.NotEqual(0f, GameObject.Find("skyscraper").transform.eulerAngles.y);
		Assert.Equal(50f, GameObject.Find("mist").particleEmitter.simulated);
		Assert.False(GameObject.Find("mist").particleEmitter.enabled);
		Assert.Equal(new Color(1, 0.5f, 0.2f, 1), GameObject.Find("sunset").renderer.material.color);
	}

	[Fact]
	public void TriggerPlanesPopInAndDeathParticlesTimeOut()
	{
		using var g = new Game("level0");
		g.Do("wait 0.02");
		var tile = GameObject.Find("checkpoint").transform.Find("triggerPlane(Clone)");
		// Trigger tiles start near scale 0 and pop in to full scale within 2.6 seconds.
		Assert.True(tile.localScale.x < 0.01f);
		g.Do("wait 2.6");
		Assert.Equal(1f, tile.localScale.x, 3);
		// After Menu Select, walking right for 4.2 seconds kills the character. The death
		// particles stop emitting within 1.1 seconds, and the effect object is destroyed within 7
		// more.
		g.Do("press Menu Select", "wait 0.2", "hold Movement 1", "wait 4.2", "release Movement");
		Assert.True(GameObject.Find("deathEffect(Clone)").particleEmitter.emit);
		g.Do("wait 1.1");
		Assert.False(GameObject.Find("deathEffect(Clone)").particleEmitter.emit);
		g.Do("wait 7");
		Assert.Null(GameObject.Find("deathEffect(Clone)"));
	}
}
