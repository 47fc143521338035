/*
 * Plays level0 and level1 through the Game host and checks openings, character switching,
 * movement, goal boxes, deaths, saved progress and the pause menu. Each test builds its own Game
 * inside a using. That resets the engine, loads the scene and makes a fresh PlayerPrefs file,
 * which is deleted on dispose. Input goes in as text commands through Do, and wait commands set
 * how much game time lies before each assertion. Results are read back from scene objects found by
 * name, the drawn GUI labels and textures, the printed output and the saved PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class LevelTests
{
	/// <summary>
	/// Looked up by name on every access, so it finds the controller of whichever scene is loaded
	/// at that moment.
	/// </summary>
	static gameController Controller => Game.Script<gameController>("Controller");

	/// <summary>
	/// At 0.1 s Thomas has zero width and the title and quote are drawn. By 5.3 s the blackout
	/// alpha is below that early sample, the camera rests at (0, 3, 0), and play has begun with the
	/// marker at x 0, y 1.5.
	/// </summary>
	[Fact]
	public void OpeningGrowsCharactersPansTheCameraShowsTitleAndQuoteThenGivesControl()
	{
		using var g = new Game("level0");
		g.Do("wait 0.1");
		Assert.Equal(0f, GameObject.Find("Thomas").transform.localScale.x);
		Assert.Contains("level one", g.Labels);
		Assert.Contains("every shape has its place", g.Labels);
		var fade = GUI.drawn.First(d => d.texture != null && d.texture.name == "blackout").color.a;
		g.Do("wait 5.2");
		Assert.Equal(1f, GameObject.Find("Thomas").transform.localScale.x);
		Assert.Equal(new Vector3(0, 3, 0), At("standardGameCamera"));
		Assert.True(GUI.drawn.First(d => d.texture != null && d.texture.name == "blackout").color.a < fade);
		Assert.Equal("Gameplay", Controller.playState);
		Assert.Equal(1.5f, At("PlayerMarker(Clone)").y, 3);
		Assert.Equal(0f, At("PlayerMarker(Clone)").x, 3);
	}

	/// <summary>
	/// The first Menu Select comes at 0.5 s and leaves the state at Starting; the second comes at
	/// 0.5 + 0.1 + 0.6 = 1.2 s, past one second, and skips.
	/// </summary>
	[Fact]
	public void MenuSelectSkipsTheOpeningOnlyAfterOneSecond()
	{
		using var g = new Game("level0");
		g.Do("wait 0.5", "press Menu Select", "wait 0.1");
		Assert.Equal("Starting", Controller.playState);
		g.Do("wait 0.6", "press Menu Select", "wait 0.1");
		Assert.Equal("Gameplay", Controller.playState);
	}

	/// <summary>
	/// After pressing 2 only Chris moves, so Thomas stays at x 0 and the marker follows Chris; a
	/// further second makes Chris the camera target and moves the camera to negative x.
	/// </summary>
	[Fact]
	public void NumberKeysAndChangeCharacterSwitchWhoTakesInput()
	{
		using var g = Play("level0");
		g.Do("press 2", "hold Movement 1", "wait 0.3", "release Movement");
		Assert.Equal(0f, At("Thomas").x, 3);
		Assert.True(At("Chris").x > -9);
		Assert.Equal(At("Chris").x, At("PlayerMarker(Clone)").x, 3);
		Assert.Equal(2, Controller.charCurrentNo);
		Assert.Equal(1566.25f, GUI.drawn.First(d => d.texture != null && d.texture.name == "arrow").rect.x);
		g.Do("wait 1");
		Assert.Same(GameObject.Find("Chris"), Game.Script<gameCamera>("standardGameCamera").currentTargetObject);
		Assert.True(At("standardGameCamera").x < 0);
	}

	/// <summary>
	/// Press 3 selects the third character; press 4 is beyond the count, so the number stays 3.
	/// </summary>
	[Fact]
	public void NumberKeyBeyondTheCharacterCountDoesNothing()
	{
		using var g = Play("level0");
		g.Do("press 3", "wait 0.1", "press 4", "wait 0.1");
		Assert.Equal(3, Controller.charCurrentNo);
	}

	/// <summary>
	/// From 1, a step of -1 wraps to 3, and +1 from 3 wraps to 1; holding the axis for 0.3 s
	/// advances only one step, to 2.
	/// </summary>
	[Fact]
	public void ChangeCharacterWrapsBothWays()
	{
		using var g = Play("level0");
		g.Do("press Change Character -1", "wait 0.1");
		Assert.Equal(3, Controller.charCurrentNo);
		g.Do("press Change Character 1", "wait 0.1");
		Assert.Equal(1, Controller.charCurrentNo);
		g.Do("hold Change Character 1", "wait 0.3", "release Change Character");
		Assert.Equal(2, Controller.charCurrentNo);
	}

	/// <summary>
	/// Velocity x is 4 after 0.04 s and 8 after a further 0.1 s; the jump then plays its sound and
	/// stretches the art above 1.05 in y within 0.04 s.
	/// </summary>
	[Fact]
	public void WalkingAcceleratesToMoveSpeedAndJumpRisesAndLands()
	{
		using var g = Play("level0");
		g.Do("hold Movement 1", "wait 0.04");
		Assert.Equal(4f, GameObject.Find("Thomas").rigidbody.velocity.x, 3);
		g.Do("wait 0.1");
		Assert.Equal(8f, GameObject.Find("Thomas").rigidbody.velocity.x, 3);
		g.Do("release Movement", "hold Jump", "wait 0.04");
		Assert.Contains("[sound] Thomas jump", g.Output);
		Assert.True(GameObject.Find("Thomas").transform.Find("characterArt(Clone)").transform.localScale.y > 1.05f);
		g.Do("wait 0.26");
		Assert.True(At("Thomas").y > 2.5f);
		// After a second with Jump released Thomas rests at y 0.5, and the land sound is searched
		// for only after the jump sound.
		g.Do("release Jump", "wait 1");
		Assert.Equal(0.5f, At("Thomas").y, 3);
		Assert.Contains("[sound] Thomas land", g.Output.Substring(g.Output.IndexOf("[sound] Thomas jump")));
	}

	/// <summary>
	/// Peak builds and disposes a separate Game on each call, so both runs start alike; it samples
	/// y every 0.02 s for 0.8 s, and letting go at 0.06 s must cost more than 0.3 in height.
	/// </summary>
	[Fact]
	public void JumpLetGoEarlyRisesLess()
	{
		float Peak(bool early)
		{
			using var g = Play("level0");
			g.Do("hold Jump", "wait 0.06");
			if (early) g.Do("release Jump");
			float peak = 0;
			for (int i = 0; i < 40; i++) { g.Do("wait 0.02"); peak = System.Math.Max(peak, At("Thomas").y); }
			return peak;
		}
		Assert.True(Peak(true) < Peak(false) - 0.3f);
	}

	/// <summary>
	/// Walking 2.78 s leaves Thomas between x 20.8 and 23.2, where holding Jump keeps him at y 0.5
	/// and plays no jump sound.
	/// </summary>
	[Fact]
	public void NoJumpUnderACeiling()
	{
		using var g = Play("level0");
		g.Do("hold Movement 1", "wait 2.78", "release Movement", "wait 0.1");
		Assert.InRange(At("Thomas").x, 20.8f, 23.2f);
		g.Do("hold Jump", "wait 0.3", "release Jump");
		Assert.Equal(0.5f, At("Thomas").y, 3);
		Assert.DoesNotContain("[sound] Thomas jump", g.Output);
	}

	/// <summary>
	/// The command chain ends with Sarah at y 1.5, on top of Thomas; Thomas then walks 0.3 s and
	/// must gain more than 2 in x, and Sarah must gain the same to two decimal places.
	/// </summary>
	[Fact]
	public void RiderMovesWithTheCharacterBelow()
	{
		using var g = Play("level0");
		g.Do("press 3", "hold Movement 1", "wait 1", "release Movement", "hold Jump", "wait 0.25", "hold Movement 1", "wait 0.12", "release Movement", "wait 0.5", "release Jump");
		Assert.Equal(1.5f, At("Sarah").y, 3);
		float before = At("Sarah").x, thomasBefore = At("Thomas").x;
		g.Do("press 1", "hold Movement 1", "wait 0.3", "release Movement", "wait 0.1");
		Assert.True(At("Thomas").x - thomasBefore > 2);
		Assert.Equal(At("Thomas").x - thomasBefore, At("Sarah").x - before, 2);
	}

	/// <summary>
	/// Samples Chris's height every 0.02 s for 1.2 s after the run-up and needs a peak above 4; the
	/// failure message reports the peak reached.
	/// </summary>
	[Fact]
	public void BouncePadLaunchesHigherThanAJump()
	{
		using var g = Play("level0");
		g.Do("press 2", "hold Movement 1", "wait 0.6", "release Movement", "hold Jump", "wait 0.25", "hold Movement 1", "wait 0.12", "release Movement", "release Jump");
		float peak = 0;
		for (int i = 0; i < 60; i++) { g.Do("wait 0.02"); peak = System.Math.Max(peak, At("Chris").y); }
		Assert.True(peak > 4f, "peak " + peak);
	}

	/// <summary>
	/// After 3.28 s of walking Thomas is between x 25 and 27.5, and half a second later the
	/// orthographic size is 4 to one decimal place.
	/// </summary>
	[Fact]
	public void CameraZoneZoomsTheCamera()
	{
		using var g = Play("level0");
		g.Do("hold Movement 1", "wait 3.28", "release Movement", "wait 0.5");
		Assert.InRange(At("Thomas").x, 25f, 27.5f);
		Assert.Equal(4f, GameObject.Find("standardGameCamera").camera.orthographicSize, 1);
	}

	/// <summary>
	/// Each character walks 0.3 s into its box. One placed character raises the slot pitch to 1.2
	/// and shows Thomas's art in white. All three placed win and save 1 as both resumeLevel and
	/// NextLevel; Sarah has shrunk to zero by 0.6 s and level1 has loaded by 1.1 s.
	/// </summary>
	[Fact]
	public void AllCharactersInTheirTargetsWinTheLevel()
	{
		using var g = Play("level0");
		Assert.Equal(1f, GameObject.Find("ThomasTarget").transform.Find("shapeContainer").localScale.y);
		g.Do("hold Movement 1", "wait 0.3", "release Movement");
		Assert.Equal(1.2f, Controller.inSlot.pitch, 3);
		Assert.Equal(new Color(1, 1, 1, 1), GameObject.Find("Thomas").transform.Find("characterArt(Clone)").renderer.material.color);
		g.Do("press 2", "hold Movement 1", "wait 0.3", "release Movement", "press 3", "hold Movement 1", "wait 0.3", "release Movement", "wait 0.1");
		Assert.Contains("[sound] win", g.Output);
		Assert.Equal(1, PlayerPrefs.GetInt("resumeLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("NextLevel"));
		g.Do("wait 0.6");
		Assert.Equal(0f, GameObject.Find("Sarah").transform.localScale.x);
		g.Do("wait 0.5");
		Assert.Contains("[scene] level1", g.Output);
	}

	/// <summary>
	/// Thomas counts after 0.3 s, but walking 0.6 s further takes him out, so the count and pitch
	/// return to 0 and 1. Sarah, after 0.9 s, stands near x 2 and is not counted.
	/// </summary>
	[Fact]
	public void WrongCharacterIsNotCountedAndLeavingUncounts()
	{
		using var g = Play("level0");
		g.Do("hold Movement 1", "wait 0.3", "release Movement");
		Assert.Equal(1, Controller.charsLocated);
		g.Do("hold Movement 1", "wait 0.6", "release Movement");
		Assert.Equal(0, Controller.charsLocated);
		Assert.Equal(1f, Controller.inSlot.pitch, 3);
		g.Do("press 3", "hold Movement 1", "wait 0.9", "release Movement");
		Assert.InRange(At("Sarah").x, 1.5f, 2.5f);
		Assert.Equal(0, Controller.charsLocated);
	}

	/// <summary>
	/// Built without Play so that Thomas can be placed at x 2 before the opening is skipped; he
	/// must be lit, with no error printed, yet not counted.
	/// </summary>
	[Fact]
	public void CharacterInItsBoxBeforePlayIsLitButNotCounted()
	{
		using var g = new Game("level0");
		GameObject.Find("Thomas").transform.position = new Vector3(2, 0.5f, 0);
		g.SkipOpening();
		Assert.DoesNotContain("[error]", g.Output);
		Assert.Equal(new Color(1, 1, 1, 1), GameObject.Find("Thomas").transform.Find("characterArt(Clone)").renderer.material.color);
		Assert.Equal(0, Controller.charsLocated);
	}

	/// <summary>
	/// NextLevel starts saved as 5, which GetInt reads back as 5; winning level0 must leave it at 5
	/// while resumeLevel becomes 1.
	/// </summary>
	[Fact]
	public void NextLevelNeverGoesDownWhenAnEarlierLevelIsWon()
	{
		using var g = Play("level0", ("NextLevel", 5));
		g.Do("hold Movement 1", "wait 0.3", "release Movement", "press 2", "hold Movement 1", "wait 0.3", "release Movement", "press 3", "hold Movement 1", "wait 0.3", "release Movement", "wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("resumeLevel"));
		Assert.Equal(5, PlayerPrefs.GetInt("NextLevel"));
	}

	/// <summary>
	/// Walking 4.2 s passes a checkpoint change sound and reaches the death box. The death effect's
	/// second colour matches the character colour, and a second later Thomas is back near x 30, at
	/// rest, in Gameplay.
	/// </summary>
	[Fact]
	public void DeathBoxKillsAndRestartsAtTheLastCheckpoint()
	{
		using var g = Play("level0");
		g.Do("hold Movement 1", "wait 4.2", "release Movement");
		Assert.Contains("[sound] change", g.Output);
		Assert.Contains("[sound] Thomas die", g.Output);
		var effect = GameObject.Find("deathEffect(Clone)").GetComponent<ParticleAnimator>().colorAnimation[1];
		Assert.Equal(Player("Thomas").characterColor, effect);
		g.Do("wait 1");
		Assert.InRange(At("Thomas").x, 29.5f, 30.5f);
		Assert.Equal(0.5f, At("Thomas").y, 3);
		Assert.Equal("Gameplay", Controller.playState);
	}

	/// <summary>
	/// In level1 the death shows the skip hint, with the camera Dead and its size 7. The level1
	/// load is searched for only after the death line, so the first load of the level cannot match.
	/// </summary>
	[Fact]
	public void DeathWithoutRestartsClosesInShowsTheSkipHintAndReloadsTheSameLevel()
	{
		using var g = Play("level1", ("resumeLevel", 1));
		g.Do("hold Movement 1", "wait 2.3", "release Movement", "wait 0.5");
		Assert.Contains("[sound] Thomas die", g.Output);
		Assert.Contains("press SPACE to skip", g.Labels);
		Assert.Equal("Dead", Game.Script<gameCamera>("standardGameCamera").camState);
		Assert.Equal(7f, GameObject.Find("standardGameCamera").camera.orthographicSize, 1);
		g.Do("wait 3");
		Assert.Contains("[scene] level1", g.Output.Substring(g.Output.IndexOf("Thomas die")));
		Assert.Equal(1, PlayerPrefs.GetInt("resumeLevel"));
	}

	/// <summary>
	/// The check covers the whole output, so no character may die.
	/// </summary>
	[Fact]
	public void SwimmerPassesAWaterDeathBox()
	{
		using var g = Play("level1", ("resumeLevel", 1));
		g.Do("press 2", "hold Movement -1", "wait 1", "release Movement");
		Assert.True(At("Fish").x < -9);
		Assert.DoesNotContain("die", g.Output);
		Assert.Equal("Gameplay", Controller.playState);
	}

	/// <summary>
	/// One second after the win Fish has died and shrunk to zero and the cloud has left x -12; 2.5
	/// s later level2 loads with resumeLevel 2.
	/// </summary>
	[Fact]
	public void CloudStealEndingTakesTheCloudedCharacter()
	{
		using var g = Play("level1", ("resumeLevel", 1));
		g.Do("hold Movement 1", "wait 0.3", "release Movement", "press 2", "hold Movement 1", "wait 0.3", "release Movement", "wait 0.1");
		Assert.Contains("[sound] win", g.Output);
		g.Do("wait 1");
		Assert.Contains("[sound] Fish die", g.Output);
		Assert.Equal(0f, GameObject.Find("Fish").transform.localScale.x);
		Assert.NotEqual(-12f, At("cloud").x);
		g.Do("wait 2.5");
		Assert.Equal(2, PlayerPrefs.GetInt("resumeLevel"));
		Assert.Contains("[scene] level2", g.Output);
	}

	/// <summary>
	/// While paused, time scale is 0 and audio is paused, so walking 0.5 s leaves Thomas at x 0
	/// with resume shown. Two Menu Scroll -1 steps then Select unpause. After a new pause, one Menu
	/// Scroll 1 step then Select loads newMenu with time scale back at 1.
	/// </summary>
	[Fact]
	public void PauseStopsTimeAndSoundAndItsMenuResumesReturnsOrCloses()
	{
		using var g = Play("level0");
		g.Do("press Pause", "hold Movement 1", "wait 0.5", "release Movement");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.Equal(0f, At("Thomas").x);
		Assert.Contains("resume", g.Labels);
		g.Do("press Menu Scroll -1", "wait 0.4", "press Menu Scroll -1", "wait 0.4", "press Menu Select", "wait 0.1");
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain("resume", g.Labels);
		g.Do("press Pause", "wait 0.4", "press Menu Scroll 1", "wait 0.4", "press Menu Select", "wait 1");
		Assert.Contains("[scene] newMenu", g.Output);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PauseMenuResumeReloadsTheLevelBeingPlayed()
	{
		using var g = Play("level1", ("resumeLevel", 1));
		g.Do("press Pause", "wait 0.2", "press Menu Select", "wait 1");
		// Adding 5 to the index of the first level1 load starts the search past that match, so
		// only a second load, made by the menu choice, satisfies Contains.
		Assert.Contains("[scene] level1", g.Output.Substring(g.Output.IndexOf("[scene] level1") + 5));
		Assert.False(AudioListener.pause);
	}
}
