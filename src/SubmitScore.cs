/*
 * Ends a play session by showing the result, taking a player name and sending the result to a
 * remote score service. Start records the current moment as Unix-epoch milliseconds, picks which
 * number to show from the game mode, and works out a numeric level code from the airport and mode.
 * The submit handler starts the PostData coroutine only once. PostData builds a GET request whose
 * score field depends on the mode, waits for it to finish, then loads the HighScores scene.
 * PostData reads the timestamp and level code that Start computed, so Start must run before any
 * submission.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SubmitScore : MonoBehaviour {
	private int score;
	private double time;
	private double timeInMilliseconds;
	private string timeString;
	/// <summary>
	/// Level code sent with the score; it stays 99999 when setLevelMode finds no matching airport
	/// and mode pair.
	/// </summary>
	private int levelMode = 99999;
	public InputField inputField;
	public Text youScoredWordsTextField; 
	public Text pointsTextField;
	public Text pointsWordTextField;
	/// <summary>
	/// The request in flight; PostData assigns it and yields on it until it completes.
	/// </summary>
	private WWW data_post;
	/// <summary>
	/// Latches after the first press so that repeated clicks start only one upload.
	/// </summary>
	private bool submitButtonHasBeenPushed = false;

	void Start () {
		//need timestamp to accompany every score submission
		System.TimeSpan diff = System.DateTime.UtcNow.Subtract (new System.DateTime (1970, 1, 1, 0, 0, 0));
		time = diff.TotalSeconds;	//time since epoch in seconds
		// Example: 1.5 seconds since the epoch becomes 1500 milliseconds, which is then turned
		// into the string sent as the date field.
		timeInMilliseconds = time * 1000;
		timeString = timeInMilliseconds.ToString ();

		//display the score
		pointsTextField.text = Stats.sessionScore.ToString () + " POINTS";
		// Plane-based modes replace the points text with landings plus takeoffs, so 12 landings
		// and 9 takeoffs show "21 PLANES".
		if (GameManager.gameMode == GameMode.timeTrial || GameManager.gameMode == GameMode.continuousPlay) {
			float sessionResults = Stats.sessionLandings + Stats.sessionTakeoffs;
			pointsTextField.text = sessionResults.ToString () + " PLANES";
		}
		//turn off some text if the player just fought a fire
		if (GameManager.gameMode == GameMode.fire || GameManager.gameMode == GameMode.largeFire) {
			// Fire modes hide all three result labels, because their submitted score comes from a
			// stored extinguish time rather than the session points.
			youScoredWordsTextField.enabled = false;
			pointsTextField.enabled = false;
			pointsWordTextField.enabled = false;
		}
		setLevelMode ();
		//play music
		GameManager.startIntroMusic ();
	
		// Selecting and activating the field lets the player type a name straight away without
		// clicking it first.
		inputField.Select();
		inputField.ActivateInputField ();	
		Debug.Log ("input field should be selected and activated");
	}

	/// <summary>
	/// Each check compares the current airport and mode against one table entry; the pairs are all
	/// different, so at most one matches and the order of checks does not matter. Codes run from
	/// 201 to 232 in blocks of four per airport. Castlegar is the exception: it adds fire codes 222
	/// and 224 and puts timeTrial and move100 at 233 and 234. Fire modes at any other airport keep
	/// the default code.
	/// </summary>
	private void setLevelMode()
	{
		if (GameManager.airport == Airport.KingstonJamaica && GameManager.gameMode == GameMode.buildingTraffic) {
			levelMode = 201;
		}
		if (GameManager.airport == Airport.KingstonJamaica && GameManager.gameMode == GameMode.timeTrial) {
			levelMode = 202;
		}
		if (GameManager.airport == Airport.KingstonJamaica && GameManager.gameMode == GameMode.continuousPlay) {
			levelMode = 203;
		}
		if (GameManager.airport == Airport.KingstonJamaica && GameManager.gameMode == GameMode.move100) {
			levelMode = 204;
		}

		if (GameManager.airport == Airport.LaGuardia && GameManager.gameMode == GameMode.buildingTraffic) {
			levelMode = 205;
		}
		if (GameManager.airport == Airport.LaGuardia && GameManager.gameMode == GameMode.timeTrial) {
			levelMode = 206;
		}
		if (GameManager.airport == Airport.LaGuardia && GameManager.gameMode == GameMode.continuousPlay) {
			levelMode = 207;
		}
		if (GameManager.airport == Airport.LaGuardia && GameManager.gameMode == GameMode.move100) {
			levelMode = 208;
		}
			
		if (GameManager.airport == Airport.RockyMountain && GameManager.gameMode == GameMode.buildingTraffic) {
			levelMode = 209;
		}
		if (GameManager.airport == Airport.RockyMountain && GameManager.gameMode == GameMode.timeTrial) {
			levelMode = 210;
		}
		if (GameManager.airport == Airport.RockyMountain && GameManager.gameMode == GameMode.continuousPlay) {
			levelMode = 211;
		}
		if (GameManager.airport == Airport.RockyMountain && GameManager.gameMode == GameMode.move100) {
			levelMode = 212;
		}
			
		if (GameManager.airport == Airport.TorontoIsland && GameManager.gameMode == GameMode.buildingTraffic) {
			levelMode = 213;
		}
		if (GameManager.airport == Airport.TorontoIsland && GameManager.gameMode == GameMode.timeTrial) {
			levelMode = 214;
		}
		if (GameManager.airport == Airport.TorontoIsland && GameManager.gameMode == GameMode.continuousPlay) {
			levelMode = 215;
		}
		if (GameManager.airport == Airport.TorontoIsland && GameManager.gameMode == GameMode.move100) {
			levelMode = 216;
		}
			
		if (GameManager.airport == Airport.Vancouver && GameManager.gameMode == GameMode.buildingTraffic) {
			levelMode = 217;
		}
		if (GameManager.airport == Airport.Vancouver && GameManager.gameMode == GameMode.timeTrial) {
			levelMode = 218;
		}
		if (GameManager.airport == Airport.Vancouver && GameManager.gameMode == GameMode.continuousPlay) {
			levelMode = 219;
		}
		if (GameManager.airport == Airport.Vancouver && GameManager.gameMode == GameMode.move100) {
			levelMode = 220;
		}	

		if (GameManager.airport == Airport.Castlegar && GameManager.gameMode == GameMode.buildingTraffic) {
			levelMode = 221;
		}
		if (GameManager.airport == Airport.Castlegar && GameManager.gameMode == GameMode.fire) {
			levelMode = 222;
		}
		if (GameManager.airport == Airport.Castlegar && GameManager.gameMode == GameMode.continuousPlay) {
			levelMode = 223;
		}
		if (GameManager.airport == Airport.Castlegar && GameManager.gameMode == GameMode.largeFire) {
			levelMode = 224;
		}
		if (GameManager.airport == Airport.Castlegar && GameManager.gameMode == GameMode.timeTrial) {
			levelMode = 233;
		}
		if (GameManager.airport == Airport.Castlegar && GameManager.gameMode == GameMode.move100) {
			levelMode = 234;
		}
			
		if (GameManager.airport == Airport.LosAngeles && GameManager.gameMode == GameMode.buildingTraffic) {
			levelMode = 225;
		}
		if (GameManager.airport == Airport.LosAngeles && GameManager.gameMode == GameMode.timeTrial) {
			levelMode = 226;
		}
		if (GameManager.airport == Airport.LosAngeles && GameManager.gameMode == GameMode.continuousPlay) {
			levelMode = 227;
		}
		if (GameManager.airport == Airport.LosAngeles && GameManager.gameMode == GameMode.move100) {
			levelMode = 228;
		}
			
		if (GameManager.airport == Airport.Boston && GameManager.gameMode == GameMode.buildingTraffic) {
			levelMode = 229;
		}
		if (GameManager.airport == Airport.Boston && GameManager.gameMode == GameMode.timeTrial) {
			levelMode = 230;
		}
		if (GameManager.airport == Airport.Boston && GameManager.gameMode == GameMode.continuousPlay) {
			levelMode = 231;
		}
		if (GameManager.airport == Airport.Boston && GameManager.gameMode == GameMode.move100) {
			levelMode = 232;
		}
	}


	public void submit()
	{
		// Only the first call gets through; later calls do nothing because this class never resets
		// the flag.
		if (!submitButtonHasBeenPushed)	
		{
			submitButtonHasBeenPushed = true;
			StartCoroutine (PostData());
		}
	}

	IEnumerator PostData()
	{
		// Spaces are removed and the rest is URL-escaped so the name fits into the query string as
		// one parameter value; for example, "Ace Pilot" is sent as "AcePilot".
		string nameString = inputField.text;
		nameString = nameString.Replace (" ", ""); 
		nameString = WWW.EscapeURL (nameString);

		//create the request headers
		Dictionary<string,string> headers = new Dictionary<string, string> ();
		headers ["Accept"] = "*/*";
		headers ["Accept-Encoding"] = "gzip, deflate";
		headers ["User-Agent"] = "runscope/0.1";

		// The score parameter depends on the mode: session points, landings plus takeoffs, or the
		// regular or large fire extinguish time read from PlayerPrefs.
		switch (GameManager.gameMode) {
		case GameMode.buildingTraffic:
		case GameMode.move100:
			//create a web request carrying the level, name and score
			Debug.Log ("submitting " + Stats.sessionScore);
			// Passing null as the post data, together with the header dictionary, makes WWW send a
			// GET with everything in the query string.
			data_post = new WWW ("http://scores.example/assets/amwe_scores/receiveData.php?levelmode=" + levelMode + "&username=" + nameString + "&score=" + Stats.sessionScore + "&date=" + timeString, null, headers);
			break;
		case GameMode.continuousPlay:
		case GameMode.timeTrial:
			float sessionResults = Stats.sessionLandings + Stats.sessionTakeoffs;
			Debug.Log ("submitting " + sessionResults);
			data_post = new WWW ("http://scores.example/assets/amwe_scores/receiveData.php?levelmode=" + levelMode + "&username=" + nameString + "&score=" + sessionResults + "&date=" + timeString, null, headers);
			break;
		case GameMode.fire:
			Debug.Log ("this code got fired");
			data_post = new WWW ("http://scores.example/assets/amwe_scores/receiveData.php?levelmode=" + levelMode + "&username=" + nameString + "&score=" + PlayerPrefs.GetFloat("regfireExtinguishTime") + "&date=" + timeString, null, headers);
			break;
		case GameMode.largeFire:
			data_post = new WWW ("http://scores.example/assets/amwe_scores/receiveData.php?levelmode=" + levelMode + "&username=" + nameString + "&score=" + PlayerPrefs.GetFloat("largefireExtinguishTime") + "&date=" + timeString, null, headers);
			break;
		}

		//wait for a response
		yield return data_post;

		//check for errors
		if (data_post.error != null) 
		{	
			// Errors are only logged; both branches load HighScores, so the player moves on
			// whether or not the upload succeeded.
			print ("There was an error saving data: " + data_post.error);
			SceneManager.LoadScene ("HighScores");
		} else {	//success
			SceneManager.LoadScene ("HighScores");
		}
	}

	/// <summary>
	/// Leaves for the Intro scene without sending any score.
	/// </summary>
	public void selectIntro()
	{
		SceneManager.LoadScene ("Intro");
	}
}
