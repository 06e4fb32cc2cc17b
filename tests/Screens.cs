/*
 * Play each menu screen through Player and check what it shows and stores. play writes the given
 * PlayerPrefs text and starts a player, which runs frames until Intro is idle; open then loads
 * another screen the same way. run sends a command and runs frames until no scene load, coroutine
 * or Invoke is pending, so its effects are in place before the asserts read them.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Screens : Game
{
	[Fact]
	public void Intro_shows_the_version_and_opens_the_tutorial_then_the_free_version_then_the_levels ()
	{
		// The constructor has already run frames until Intro was loaded, so the controller is the
		// Intro screen.
		Player player = play ();
		Assert.Equal ("Version 1.605", ((UIControl_Intro)player.controller).versionText.text);
		Assert.Contains ("You have the current version", log.ToString ());	// no server here: the failed update check finds no update
		player.run ("selectChooseLevel");
		Assert.Equal ("Tutorial", player.scene);

		// play rewrites PlayerPrefs.txt and the new Player clears and reloads the values, so each
		// block starts from only the prefs given.
		player = play ("tutorial_shown=1");
		player.run ("selectChooseLevel");
		Assert.Equal ("FreeVersion", player.scene);

		player = play ("tutorial_shown=1");
		PlayerPrefs.SetInt ("free_version_purchased", 1);
		player.run ("selectChooseLevel");
		Assert.Equal ("ChooseLevel", player.scene);
	}

	[Fact]
	public void Instructions_go_next_and_back_through_the_four_pages_and_back_to_Intro ()
	{
		Player player = play ();
		// Each step is a command and the scene expected after it: into the first page, three nexts
		// forward, one previous back, then selectIntro steps back one page at a time until Intro.
		string[] steps = { "selectInstructions Instructions", "selectNext Instructions2", "selectNext Instructions3",
			"selectNext Instructions4", "selectPrevious Instructions3", "selectIntro Instructions2",
			"selectIntro Instructions", "selectIntro Intro" };
		foreach (string step in steps) {
			player.run (step.Split (' ')[0]);
			Assert.Equal (step.Split (' ')[1], player.scene);
		}
		player = open ("Instructions4");
		player.run ("selectIntro");
		Assert.Equal ("Intro", player.scene);
	}

	[Fact]
	public void Tutorial_records_that_it_was_shown_and_goes_on_to_the_free_version ()
	{
		Player player = open ("Tutorial");
		// Merely opening the screen sets the flag, before any command is run.
		Assert.Equal (1, PlayerPrefs.GetInt ("tutorial_shown"));
		player.run ("GotIt");
		Assert.Equal ("FreeVersion", player.scene);
	}

	[Theory]
	[InlineData ("", "USD $14.99", "am3dfreeunlock100")]
	[InlineData ("firstPlayed=1\ntimeFirstPlayed={0}", "USD $11.99", "am3dfreeunlock80")]
	[InlineData ("firstPlayed=1\noffered20=1\ntime20PercentOffered={0}", "USD $9.99", "am3dfreeunlock67")]
	public void FreeVersion_prices_each_buy_phase_and_opens_its_checkout (string prefs, string price, string checkout)
	{
		// {0} becomes the time 172801 seconds ago, two days and a second; the empty row has no
		// placeholder and is unchanged.
		Player player = open ("FreeVersion", string.Format (prefs, now - 172801));
		UIControl_FreeVersion screen = (UIControl_FreeVersion)player.controller;
		Assert.Equal (price, screen.price.GetComponent<Text> ().text);
		// Called directly, so no frame has run yet; the panel hides only once runFrames lets the
		// pending work finish.
		screen.buyNow ();
		Assert.True (screen.opening_browser_window.activeSelf);
		player.runFrames ();
		Assert.False (screen.opening_browser_window.activeSelf);
		// The trailing space matches the space that the OpenURL log puts after the URL, so a
		// longer checkout id would not match.
		Assert.Contains ("checkout/" + checkout + " ", log.ToString ());
	}

	[Fact]
	public void FreeVersion_refuses_an_empty_or_wrong_key_and_offers_the_free_levels ()
	{
		Player player = open ("FreeVersion");
		UIControl_FreeVersion screen = (UIControl_FreeVersion)player.controller;
		player.run ("key Return");
		Assert.True (screen.wrong_key.activeSelf);
		// The controller has a public inputField, so the words after type, trimmed, become its
		// text.
		player.run ("type 0000-NOT-A-KEY");
		player.run ("unlock");
		Assert.Equal ("FreeVersion", player.scene);
		Assert.Equal (0, PlayerPrefs.GetInt ("free_version_purchased"));
		player.run ("selectLevel2");
		Assert.Equal ("PlayingLimitedVersion", player.scene);
		Assert.Equal (Airport.TorontoIsland, GameManager.airport);
	}

	[Fact]
	public void PlayingLimitedVersion_plays_the_chosen_airport_free_or_goes_back_to_buy ()
	{
		// GameManager.airport is static, so it is set before open and holds through the scene
		// loads.
		GameManager.airport = Airport.KingstonJamaica;
		Player player = open ("PlayingLimitedVersion");
		Image bar = ((UIControl_PlayingLimitedVersion)player.controller).LoadingBar;
		player.run ("playFree");
		// The level scene is not among Player's scenes, so it loads empty with a null controller
		// and only its name is checked.
		Assert.Equal ("KingstonJamaica", player.scene);
		Assert.Equal (GameMode.timeTrial, GameManager.gameMode);
		Assert.Equal (GameManager.TrafficPattern.PatternA, GameManager.trafficPattern);
		// 0.9 is the progress that the stubbed scene loading reports before a load is swapped in.
		Assert.Equal (0.9f, bar.fillAmount);

		player = open ("PlayingLimitedVersion");
		player.run ("buyNow");
		Assert.Equal ("FreeVersion", player.scene);
	}

	[Fact]
	public void ChooseLevel_sets_the_runway_labels_and_opens_the_traffic_patterns ()
	{
		Player player = open ("ChooseLevel");
		player.run ("selectLevel6");
		Assert.Equal (Airport.Castlegar, GameManager.airport);
		UIControl_ChooseTrafficPattern next = (UIControl_ChooseTrafficPattern)player.controller;
		Assert.Equal ("RUNWAY 15", next.ButtonA.text);
		Assert.Equal ("RUNWAY 33", next.ButtonB.text);
	}

	[Fact]
	public void ChooseLevel_clears_a_wrong_unlock_code_and_unlocks_nothing ()
	{
		Player player = open ("ChooseLevel");
		UIControl_ChooseLevel screen = (UIControl_ChooseLevel)player.controller;
		player.run ("showUnlockPanel");
		player.run ("type 1234");
		// Input.pressed holds Return for one frame only, so only code run in that frame sees the
		// key.
		player.run ("key Return");
		Assert.Equal ("", screen.inputField.text);
		Assert.True (screen.TorontoIsland_buy.activeSelf);
		Assert.Equal (0, PlayerPrefs.GetInt ("playerOwns_TorontoIsland"));
	}

	[Fact]
	public void ChooseLevel_hides_the_buy_overlay_of_an_owned_airport ()
	{
		UIControl_ChooseLevel screen = (UIControl_ChooseLevel)open ("ChooseLevel", "playerOwns_Castlegar=1").controller;
		Assert.False (screen.Castlegar_buy.activeSelf);
		Assert.True (screen.TorontoIsland_buy.activeSelf);
	}

	[Fact]
	public void ChooseLevel_locks_the_airports_without_a_valid_receipt_and_moves_the_how_to_buy_popup ()
	{
		// The switch is static; Game's Dispose turns it off again for later tests.
		GameManager.enableMASiap = true;
		Player player = open ("ChooseLevel", "playerOwns_Boston=1\nbfs7_first=5\nbfs7_second=1");
		UIControl_ChooseLevel screen = (UIControl_ChooseLevel)player.controller;
		Assert.Equal (new Vector2 (-2129, 940), screen.toronto_island_mas.GetComponent<RectTransform> ().anchoredPosition);
		Assert.Equal (new Vector2 (1, 940), screen.boston_mas.GetComponent<RectTransform> ().anchoredPosition);
		Assert.Equal (0, PlayerPrefs.GetInt ("playerOwns_Boston"));
		// Find adds an empty child of that name when none exists, and every GameObject's transform
		// is a RectTransform, so the cast holds.
		RectTransform popup = (RectTransform)screen.transform.Find ("howToBuyPopup");
		player.run ("hideMASiapPopup");
		Assert.Equal (new Vector2 (0, -2832), popup.anchoredPosition);
		player.run ("showMASiapPopup");
		Assert.Equal (new Vector2 (0, 0), popup.anchoredPosition);
	}

	[Fact]
	public void ChooseTrafficPattern_shows_the_airports_diagrams_and_sets_the_chosen_pattern ()
	{
		GameManager.airport = Airport.Vancouver;
		GameManager.chooseRunwayButtonA = "RWYS 09, 17";
		Player player = open ("ChooseTrafficPattern");
		UIControl_ChooseTrafficPattern screen = (UIControl_ChooseTrafficPattern)player.controller;
		// Each GameObject field except LoadingScene must be shown exactly when it is vh09 or vh27.
		foreach (FieldInfo field in typeof(UIControl_ChooseTrafficPattern).GetFields ())
			if (field.FieldType == typeof(GameObject) && field.Name != "LoadingScene")
				Assert.Equal (field.Name == "vh09" || field.Name == "vh27", ((GameObject)field.GetValue (screen)).activeSelf);
		Assert.Equal ("RWYS 09, 17", screen.ButtonA.text);
		player.run ("trafficPatternA");
		Assert.Equal (GameManager.TrafficPattern.PatternA, GameManager.trafficPattern);
		Assert.Equal ("ChooseGameMode", player.scene);

		player = open ("ChooseTrafficPattern");
		player.run ("trafficPatternB");
		Assert.Equal (GameManager.TrafficPattern.PatternB, GameManager.trafficPattern);
		Assert.Equal ("ChooseGameMode", player.scene);
	}

	[Fact]
	public void LocalHighScores_shows_the_stored_scores_and_uncovers_the_earned_achievements ()
	{
		Player player = open ("LocalHighScores", "jamaica_cp=12\nboston_bt=340\nregFireExtinguishString=01:23\nAMjamaica=1");
		LocalHighScores screen = (LocalHighScores)player.controller;
		Assert.Equal ("12 planes", screen.jamaica_cp.text);
		Assert.Equal ("340", screen.boston_bt.text);
		Assert.Equal ("01:23", screen.castlegar_fire_reg.text);
		Assert.Equal ("00:00", screen.castlegar_fire_large.text);
		// AMjamaica is stored and no AMboston is, so only Jamaica's covering object is hidden.
		Assert.False (screen.BWAMjamaica.activeSelf);
		Assert.True (screen.BWAMboston.activeSelf);
	}
}
