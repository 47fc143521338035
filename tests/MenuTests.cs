/*
 * Drives the menu scenes through scripted input and time steps, then checks the saved preferences,
 * the labels drawn, the sounds played and the scenes loaded. Each test builds a Game, sometimes
 * starting at a given scene with seeded preferences, and disposes it at the end of the test
 * through the using declaration. Most tests read results from g.Output, a log whose bracketed tags
 * mark scene loads, sounds, errors and quitting. The tests cover the list menus (newMenu, its
 * level select, options and credits) and the box menus (menu, ChapterSelect, LevelSelect).
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StartUpStoresDefaultsFadesTheLogosAndOpensTheMainMenu()
	{
		using var g = new Game();
		g.Do("wait 2.6");
		// After 2.6 seconds the first logo must already be at least half faded in, and the
		// levelCount default of 100 must already be stored.
		Assert.Equal(100, PlayerPrefs.GetInt("levelCount"));
		var logo = GUI.drawn.Single(d => d.texture != null && d.texture.name == "logo1");
		Assert.InRange(logo.color.a, 0.5f, 1f);
		g.Do("wait 5");
		// Carriage returns are stripped so the check that splashLogos is followed directly by
		// newMenu holds whatever line ending the log uses.
		Assert.Contains("[scene] splashLogos\n[scene] newMenu", g.Output.Replace("\r", ""));
		Assert.NotNull(GameObject.Find("MenuBackground"));
		Assert.Contains("new game", g.Labels);
	}

	[Fact]
	public void MainMenuScrollsAndStartsANewGameAtLevelZero()
	{
		// Seeding resumeLevel 1 makes the first entry a resume. One scroll step down reaches new
		// game, which must reset resumeLevel to 0.
		using var g = new Game("newMenu", ("resumeLevel", 1));
		g.Do("wait 1", "press Menu Scroll -1", "wait 0.5", "press Menu Select", "wait 1");
		Assert.Contains("[sound] moveSound", g.Output);
		Assert.Equal(0, PlayerPrefs.GetInt("resumeLevel"));
		Assert.Contains("[scene] level0", g.Output);
	}

	/// <summary>
	/// Entry index is the number of single downward scroll steps from the top. Index 0 resumes at
	/// the seeded level 1, and the last index quits. Index 1 (new game) is covered by the test
	/// above.
	/// </summary>
	[Theory]
	[InlineData(0, "[scene] level1")]
	[InlineData(2, "[scene] newMenuLevelSelect")]
	[InlineData(3, "[scene] newMenuOptions")]
	[InlineData(4, "[scene] newMenuCredits")]
	[InlineData(5, "[quit]")]
	public void MainMenuEntriesLeadToTheirScenes(int entry, string expected)
	{
		using var g = new Game("newMenu", ("resumeLevel", 1));
		g.Do("wait 0.5");
		for (int i = 0; i < entry; i++) g.Do("press Menu Scroll -1", "wait 0.4");
		g.Do("press Menu Select", "wait 1");
		Assert.Contains(expected, g.Output);
	}

	[Fact]
	public void LevelSelectStepsThroughUnlockedLevelsAndLoadsTheChosenOne()
	{
		using var g = new Game("newMenuLevelSelect", ("NextLevel", 1));
		// With NextLevel 1, holding Movement steps through the levels to 0.2 but never on to the
		// locked 0.3. Select then stores resumeLevel 1 and loads level1.
		g.Do("wait 0.5", "press Menu Scroll -1", "wait 0.4", "press Menu Scroll 1", "wait 0.4");
		Assert.Contains("0.1", g.Labels);
		g.Do("hold Movement 1", "wait 1", "release Movement");
		Assert.Contains("0.2", g.Labels);
		Assert.DoesNotContain("0.3", g.Labels);
		g.Do("press Menu Select", "wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("resumeLevel"));
		Assert.Contains("[scene] level1", g.Output);
	}

	[Fact]
	public void LockedChapterShowsLockedAndCannotBeEntered()
	{
		// No NextLevel is seeded here, so the second chapter shows --LOCKED-- in place of its
		// name. Select must play no select sound and load no level.
		using var g = new Game("newMenuLevelSelect");
		g.Do("wait 0.5", "press Menu Scroll -1", "wait 0.5");
		Assert.Contains("--LOCKED--", g.Labels);
		Assert.DoesNotContain("chapter 2", g.Labels);
		g.Do("press Menu Select", "wait 1");
		Assert.DoesNotContain("[scene] level", g.Output);
		Assert.DoesNotContain("[sound] selectSound", g.Output);
	}

	[Fact]
	public void OptionsMoveAVolumeByTenPercentAndStopAtTheEnds()
	{
		// The stored VOVolume is the complement of the shown percentage. One step left shows 90%
		// and stores 0.1, so 0% stores 1 and 100% stores 0. Holding for 4 seconds must stop at
		// each end and not run past it.
		using var g = new Game("newMenuOptions");
		g.Do("wait 0.5", "press Movement -1", "wait 0.3");
		Assert.Contains("90%", g.Labels);
		Assert.Equal(0.1f, PlayerPrefs.GetFloat("VOVolume"), 3);
		g.Do("hold Movement -1", "wait 4", "release Movement");
		Assert.Contains("0%", g.Labels);
		Assert.Equal(1f, PlayerPrefs.GetFloat("VOVolume"), 3);
		g.Do("hold Movement 1", "wait 4", "release Movement");
		Assert.Contains("100%", g.Labels);
		Assert.Equal(0f, PlayerPrefs.GetFloat("VOVolume"), 3);
	}

	[Fact]
	public void SoundLoopVolumeFollowsTheStoredSetting()
	{
		// The same complement applies to MusicVolume: a stored 0.3 plays the menu music at volume
		// 0.7.
		using var g = new Game("newMenuOptions", ("MusicVolume", 0.3f));
		g.Do("wait 0.1");
		Assert.Equal(0.7f, GameObject.Find("menuMusic").audio.volume, 3);
	}

	[Fact]
	public void CreditsScrollRowsAndReturnToTheMenu()
	{
		using var g = new Game("newMenuCredits");
		g.Do("wait 1");
		Assert.Contains("design", g.Labels);
		Assert.Contains("the designer", g.Labels);
		// GUI y grows downward, so a smaller y one second later means the rows scroll up the
		// screen.
		var y = GUI.drawn.First(d => d.text == "design").rect.y;
		g.Do("wait 1");
		Assert.True(GUI.drawn.First(d => d.text == "design").rect.y < y);
		g.Do("wait 11");
		Assert.Contains("[scene] newMenu", g.Output);
	}

	[Fact]
	public void BoxMenuWithoutProgressDropsResumeAndPlayStartsLevelZero()
	{
		// resumeLevel is seeded but NextLevel is not, so only three boxes (item0 to item2) are
		// built and no resume box appears. The first box, play, then starts level 0 and resets
		// resumeLevel.
		using var g = new Game("menu", ("resumeLevel", 3));
		g.Do("wait 1.5");
		Assert.Contains("play", g.Labels);
		Assert.Contains("start game", g.Labels);
		Assert.NotNull(GameObject.Find("item2"));
		Assert.Null(GameObject.Find("item3"));
		g.Do("press Menu Select", "wait 3");
		Assert.Equal(0, PlayerPrefs.GetInt("resumeLevel"));
		Assert.Contains("[scene] level0", g.Output);
	}

	[Fact]
	public void BoxMenuScrollFocusesTheNextBox()
	{
		using var g = new Game("menu", ("NextLevel", 1));
		g.Do("wait 1.5");
		Assert.Contains("resume", g.Labels);
		g.Do("press Menu Scroll -1", "wait 1");
		Assert.Contains("[sound] moveSound", g.Output);
		Assert.Contains("play", g.Labels);
		var focused = GameObject.Find("item1");
		// The focused box is at full scale, centred at y 0 and tinted orange, while the box it
		// left shrinks to half scale.
		Assert.Equal(1f, focused.transform.localScale.x, 3);
		Assert.Equal(0f, focused.transform.position.y, 3);
		Assert.Equal(new Color(1, 0.6f, 0.2f, 1), focused.renderer.material.color);
		Assert.Equal(0.5f, GameObject.Find("item0").transform.localScale.x, 3);
	}

	[Fact]
	public void ChapterBoxMenuShowsLockedChaptersAndStoresTheChosenChapter()
	{
		using var g = new Game("ChapterSelect");
		// Two steps down reach a chapter shown as unknown and locked, and selecting it loads
		// nothing. One step back up reaches chapter 1, which stores chapter 0 with start 0 and
		// length 10 before loading LevelSelect.
		g.Do("wait 1.5", "press Menu Scroll -1", "wait 0.5", "press Menu Scroll -1", "wait 0.5");
		Assert.Contains("unknown", g.Labels);
		Assert.Contains("locked", g.Labels);
		g.Do("press Menu Select", "wait 3");
		Assert.DoesNotContain("[scene] LevelSelect", g.Output);
		g.Do("press Menu Scroll 1", "wait 0.5");
		Assert.Contains("chapter 1", g.Labels);
		g.Do("press Menu Select", "wait 3");
		Assert.Equal(0, PlayerPrefs.GetInt("currentChapter"));
		Assert.Equal(0, PlayerPrefs.GetInt("currentChapterStart"));
		Assert.Equal(10, PlayerPrefs.GetInt("currentChapterLength"));
		Assert.Contains("[scene] LevelSelect", g.Output);
	}

	[Fact]
	public void LevelBoxMenuLoadsUnlockedLevelsOnly()
	{
		// In a 10-level chapter with NextLevel 1, three steps down reach segment 3, which is
		// locked. One step back shows an unlocked entry, and selecting it stores resumeLevel 1 and
		// loads level1.
		using var g = new Game("LevelSelect", ("currentChapterLength", 10), ("NextLevel", 1));
		g.Do("wait 1.5", "press Menu Scroll -1", "wait 0.5", "press Menu Scroll -1", "wait 0.5", "press Menu Scroll -1", "wait 0.5");
		Assert.Contains("segment 3", g.Labels);
		Assert.Contains("locked", g.Labels);
		g.Do("press Menu Select", "wait 3");
		Assert.DoesNotContain("[scene] level", g.Output);
		g.Do("press Menu Scroll 1", "wait 0.5");
		Assert.Contains("unlocked!", g.Labels);
		g.Do("press Menu Select", "wait 3");
		Assert.Equal(1, PlayerPrefs.GetInt("resumeLevel"));
		Assert.Contains("[scene] level1", g.Output);
	}

	[Fact]
	public void UnknownSceneLeavesTheCurrentOneRunning()
	{
		using var g = new Game("newMenu");
		// Loading a scene missing from the build logs an error and keeps the current scene and its
		// objects alive.
		g.Do("load nowhere", "wait 0.2");
		Assert.Contains("[error] Application.LoadLevel: scene 'nowhere' is not in the build", g.Output);
		Assert.Equal("newMenu", Engine.Scene);
		Assert.NotNull(GameObject.Find("menu"));
	}
}
