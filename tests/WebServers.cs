using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WebServers : Game
{
	[Theory]
	[InlineData (1606, 1, true)]
	[InlineData (1605, 1, false)]
	[InlineData (1606, 0, false)]
	public void Intro_shows_the_update_notice_when_a_newer_version_is_served_and_the_game_is_bought (int served, int bought, bool shown)
	{
		serve ().newestVersion = served;
		// Only 1606, above the installed 1605, together with a bought game shows the notice; each
		// other row drops one condition.
		UIControl_Intro intro = (UIControl_Intro)play ("free_version_purchased=" + bought).controller;
		Assert.Equal (shown, intro.newVersionNotification.activeSelf);
		if (shown)
			Assert.Equal ("Update Available", intro.newVersionNotification.transform.Find ("Text").GetComponent<Text> ().text);
	}

	[Fact]
	public void Intro_shows_a_newer_new_game_notice_after_a_week_and_opens_its_link ()
	{
		GameServers served = serve ();
		served.newGameNotice = 3;
		served.newGameLink = "https://new-game.example/buy";
		// 604801 seconds is a week and a second, and the last notice seen is 2, below the served
		// 3.
		string aWeekAgo = "AM3DfirstPlay=1\ntimeAM3DFirstPlayed=" + (now - 604801) + "\nLastNewGameNotificationNumber=2\n";
		Player player = play (aWeekAgo);
		UIControl_Intro intro = (UIControl_Intro)player.controller;
		Assert.True (intro.newGameNotification.activeSelf);
		player.run ("buyNewGameInBrowser");
		Assert.Contains ("OpenURL https://new-game.example/buy ", log.ToString ());
		Assert.False (intro.newGameNotification.activeSelf);
		Assert.Equal (3, PlayerPrefs.GetInt ("LastNewGameNotificationNumber"));

		Assert.False (((UIControl_Intro)play (aWeekAgo + "AM3D2_ad_clicked=3").controller).newGameNotification.activeSelf);
		Assert.False (((UIControl_Intro)play ().controller).newGameNotification.activeSelf);	// the first play: not yet a week
	}

	[Fact]
	public void SubmitScore_shows_the_planes_of_a_time_trial_and_submits_them_once ()
	{
		serve ();
		GameManager.airport = Airport.TorontoIsland;
		Player player = open ("PlayingLimitedVersion");
		player.run ("playFree");
		// Accepted because the scene is TorontoIsland, an Airport name: score 0, 5 landings and 7
		// takeoffs go to Stats before SubmitScore loads.
		player.run ("end 0 5 7");
		SubmitScore screen = (SubmitScore)player.controller;
		// 12 is the 5 landings plus 7 takeoffs of this time trial.
		Assert.Equal ("12 PLANES", screen.pointsTextField.text);
		Assert.Contains ("the AudioSource of GameManager plays", log.ToString ());
		player.run ("type Jane Doe");
		screen.submit ();
		screen.submit ();
		player.runFrames ();
		// The name typed as Jane Doe arrives as JaneDoe, and only one of the two submits reached
		// the server.
		Assert.Single (Regex.Matches (log.ToString (), "score received: levelmode 214, username JaneDoe, score 12,"));
		Assert.Equal ("HighScores", player.scene);
	}

	[Fact]
	public void SubmitScore_after_a_fire_hides_the_score_and_submits_the_extinguish_time ()
	{
		serve ();
		GameManager.airport = Airport.Castlegar;
		GameManager.gameMode = GameMode.fire;
		// The fire time is read from regfireExtinguishTime, whose 42.5 is sent as the score.
		Player player = open ("SubmitScore", "regfireExtinguishTime=42.5");
		SubmitScore screen = (SubmitScore)player.controller;
		Assert.False (screen.youScoredWordsTextField.enabled || screen.pointsTextField.enabled || screen.pointsWordTextField.enabled);
		player.run ("type Ann");
		player.run ("submit");
		Assert.Contains ("score received: levelmode 222, username Ann, score 42.5,", log.ToString ());
	}

	[Fact]
	public void SubmitScore_opens_the_high_scores_when_the_server_cannot_be_reached ()
	{
		GameManager.gameMode = GameMode.buildingTraffic;
		Player player = open ("SubmitScore");
		player.run ("submit");
		Assert.Contains ("There was an error saving data", log.ToString ());
		Assert.Equal ("HighScores", player.scene);
	}
}
