/*
 * Each test taps or clicks buttons through Example.Hit, advances time with Engine.Play or single
 * Engine.Frame calls of 0.05 s, and then checks the transform scales, GameManager's static fields
 * and the lines in Engine.Output.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The game's jobs, played in the example's scene on the engine stand-in. One class, since
// the engine's state is static; each test starts from a fresh scene.
public class GameTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so Scene's NewScene call clears the objects,
	/// output, time scale and platform before every test.
	/// </summary>
	public GameTests() { Example.Scene(); }

	static Vector3 Scale(string name) { return GameObject.Find(name).transform.localScale; }
	/// <summary>
	/// AudioSource.Play prints the name of its object, so each line here is one play of the click
	/// sound.
	/// </summary>
	static int Sounds() { return Engine.Output.Count(line => line == "sound: SonClick"); }
	static IEnumerable<string> Loads() { return Engine.Output.Where(line => line.StartsWith("load: ")); }
	static bool StoreOpened() { return Engine.Output.Any(line => line.StartsWith("url: market://details?id=")); }

	[Fact]
	public void Rate_shrinks_then_opens_the_store_page_and_ignores_clicks_for_about_1_25_s()
	{
		// A y of 2 shows how the press changes the scale: 0.1 is taken off each axis (1 to 0.9, 2
		// to 1.9), not a factor applied.
		GameObject.Find("Rate").transform.localScale = new Vector3(1, 2, 1);
		Example.Hit("Rate");
		Engine.Play(0.2f);
		Assert.Equal(0.9, Scale("Rate").x, 3);
		Assert.Equal(1.9, Scale("Rate").y, 3);
		Assert.False(StoreOpened());
		Engine.Play(0.1f);
		Assert.Equal(2, Scale("Rate").y, 3);
		Assert.True(StoreOpened());
		// The second click lands 1.2 s after the first and is ignored, while the third lands at
		// 1.3 s and counts, so the sound count goes from 1 to 2.
		Engine.Play(0.9f);
		Example.Hit("Rate");
		Engine.Play(0.1f);
		Assert.Equal(1, Sounds());
		Example.Hit("Rate");
		Engine.Play(0.1f);
		Assert.Equal(2, Sounds());
	}

	[Fact]
	public void Rate_answers_a_touch_on_Android_and_unpauses_at_once_when_asked()
	{
		(GameObject.Find("Rate").GetComponent(typeof(BtRate)) as BtRate).shouldUnPause = true;
		// Pausing first means only the button's own unpause can bring the time scale back to 1
		// within the one frame.
		Example.Hit("android");
		Example.Hit("pause");
		Example.Hit("Rate");
		Engine.Frame(0.05f);
		Assert.Equal(1, Time.timeScale);
		// The store page needs the game clock, which only runs again because the button unpaused
		// the game.
		Engine.Play(0.25f);
		Assert.True(StoreOpened());
	}

	[Fact]
	public void Select_level_1_sets_the_level_and_loads_BD_even_from_a_paused_game()
	{
		// At a time scale of 0 the game clock stands still, yet the load still arrives between
		// 0.45 s and 0.55 s.
		Example.Hit("pause");
		Example.Hit("1");
		Engine.Play(0.45f);
		Assert.Equal(1, GameManager.currentLevel);
		Assert.Equal("level1", GameManager.levelToLoad);
		Assert.Equal(1, Sounds());
		Assert.Empty(Loads());
		Engine.Play(0.1f);
		Assert.Equal(new[] { "load: BD" }, Loads());
	}

	[Fact]
	public void Select_other_levels_load_ChooseCar_once_for_a_tap_on_Android()
	{
		// A tap gives both a touch and a mouse release, so exactly one sound and one load show the
		// button acts only once.
		Example.Hit("android");
		Example.Hit("3");
		Engine.Play(1);
		Assert.Equal(3, GameManager.currentLevel);
		Assert.Equal("level3", GameManager.levelToLoad);
		Assert.Equal(1, Sounds());
		Assert.Equal(new[] { "load: ChooseCar" }, Loads());
	}

	[Fact]
	public void A_click_or_tap_that_misses_every_button_does_nothing()
	{
		// "9" names no object, so the click lands at (-100, -100), where there is no collider.
		Example.Hit("9");
		Engine.Play(1);
		Example.Hit("android");
		Example.Hit("9");
		Engine.Play(1);
		Assert.All(Engine.Output, line => Assert.StartsWith("log: ", line));
	}

	[Fact]
	public void Ui_button_shrinks_then_sends_its_action_to_Game()
	{
		(GameObject.Find("Next").GetComponent(typeof(BtUi)) as BtUi).action = "loadNext";
		GameObject.Find("Next").transform.localScale = new Vector3(1, 2, 1);
		Example.Hit("Next");
		Engine.Play(0.2f);
		Assert.Equal(0.9, Scale("Next").x, 3);
		Assert.Equal(1.9, Scale("Next").y, 3);
		Assert.Empty(Loads());
		Engine.Play(0.1f);
		Assert.Equal(1, Scale("Next").x, 3);
		Assert.Equal(2, Scale("Next").y, 3);
		Assert.Equal(new[] { "load: ChooseCar" }, Loads());
	}

	[Fact]
	public void Ad_is_cached_at_start_and_shown_between_levels_before_the_next_level_loads()
	{
		GameManager.currentLevel = 2;
		Example.Hit("Next");
		Engine.Frame(0.05f);
		Assert.Contains("log: a full-screen ad would be cached", Engine.Output);
		// The ad shows at 0.2 + 1 = 1.2 s, and the level loads one more Delayvar later.
		Engine.Play(0.2f + AdManager.Delayvar);
		Assert.Contains("log: a full-screen ad would be shown", Engine.Output);
		Assert.Empty(Loads());
		Engine.Play(AdManager.Delayvar);
		Assert.Equal(3, GameManager.currentLevel);
		Assert.Equal("level3", GameManager.levelToLoad);
		Assert.Equal(new[] { "load: ChooseCar" }, Loads());
	}

	[Fact]
	public void UnPauseGame_sets_the_time_scale_back_to_1()
	{
		Example.Hit("pause");
		GameObject.Find("Game").SendMessage("UnPauseGame");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Home_loads_after_5_s_of_game_time_and_waits_while_paused()
	{
		Engine.Play(4.9f);
		Example.Hit("pause");
		// At a time scale of 0 these 10 s add nothing to the game clock, so it stays at 4.9 s.
		Engine.Play(10);
		Assert.Empty(Loads());
		// Resume calls UnPauseGame, and 0.15 s more takes the game clock past 5 s.
		Example.Hit("Resume");
		Engine.Play(0.15f);
		Assert.Equal(new[] { "load: Home" }, Loads());
	}
}
