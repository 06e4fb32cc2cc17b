/*
 * Shows the player's saved results and achievements on a results screen, using only values other
 * scenes have written to PlayerPrefs. When the scene starts, it writes one stored number or time
 * string into each assigned Text, then hides the overlay object of each achievement whose flag is
 * set. Nothing here writes to PlayerPrefs, so the screen only reflects what was saved before it
 * loaded. Two public methods load other scenes by name and are meant to be wired to buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Every public field below is read or written in Start, so each must be assigned in the Inspector;
/// an unassigned one throws a NullReferenceException when Start reaches it. Any checks after that
/// point are then skipped.
/// </summary>
public class LocalHighScores : MonoBehaviour {
	//declare achievement button variables
	public GameObject BWAMjamaica;
	public GameObject BWAMnewyork;
	public GameObject BWAMontario;
	public GameObject BWAMrockymt;
	public GameObject BWAMvancouver;
	public GameObject BWAMcastlegar;
	public GameObject BWAMlosangeles;
	public GameObject BWAMboston;
	public GameObject BWBTjamaica;
	public GameObject BWBTnewyork;
	public GameObject BWBTontario;
	public GameObject BWBTrockymt;
	public GameObject BWBTvancouver;
	public GameObject BWBTcastlegar;
	public GameObject BWBTlosangeles;
	public GameObject BWBTboston;
	public GameObject BWCPjamaica;
	public GameObject BWCPnewyork;
	public GameObject BWCPontario;
	public GameObject BWCProckymt;
	public GameObject BWCPvancouver;
	public GameObject BWCPcastlegar;
	public GameObject BWCPlosangeles;
	public GameObject BWCPboston;
	public GameObject BWmove100jamaica;
	public GameObject BWmove100newyork;
	public GameObject BWmove100ontario;
	public GameObject BWmove100rockymt;
	public GameObject BWmove100vancouver;
	public GameObject BWmove100castlegar;
	public GameObject BWmove100losangeles;
	public GameObject BWmove100boston;
	public GameObject BWTTjamaica;
	public GameObject BWTTnewyork;
	public GameObject BWTTontario;
	public GameObject BWTTrockymt;
	public GameObject BWTTvancouver;
	public GameObject BWTTcastlegar;
	public GameObject BWTTlosangeles;
	public GameObject BWTTboston;
	public GameObject BWlanding;
	public GameObject BWtakeoff;
	public GameObject BWfire;
	public GameObject BWcrash1;
	public GameObject BWcrash10;
	public GameObject BWcrash25;
	public GameObject BWcrash50;
	public GameObject BWcrash100;

	//declare score text variables
	public Text jamaica_cp;
	public Text newyork_cp;
	public Text ontario_cp;
	public Text rockymt_cp;
	public Text vancouver_cp;
	public Text castlegar_cp;
	public Text losangeles_cp;
	public Text boston_cp;
	public Text jamaica_bt;
	public Text newyork_bt;
	public Text ontario_bt;
	public Text rockymt_bt;
	public Text vancouver_bt;
	public Text castlegar_bt;
	public Text losangeles_bt;
	public Text boston_bt;
	public Text jamaica_tt;
	public Text newyork_tt;
	public Text ontario_tt;
	public Text rockymt_tt;
	public Text vancouver_tt;
	public Text castlegar_tt;
	public Text losangeles_tt;
	public Text boston_tt;
	public Text jamaica_m100;
	public Text newyork_m100;
	public Text ontario_m100;
	public Text rockymt_m100;
	public Text vancouver_m100;
	public Text castlegar_m100;
	public Text losangeles_m100;
	public Text boston_m100;
	/// <summary>
	/// Unlike the other Text fields, these two show stored strings rather than formatted floats,
	/// and they fall back to a fixed placeholder.
	/// </summary>
	public Text castlegar_fire_reg;
	public Text castlegar_fire_large;

	// Use this for initialization
	void Start () {
		
		// Both calls run once per scene load, so a value saved while this scene stays open is not
		// shown until the scene is loaded again. The two calls read separate keys and can run in
		// either order.
		checkForScores ();
		checkForAchievements ();
	}

	/// <summary>
	/// Fills each Text from the PlayerPrefs key with the same name as its field. A missing key
	/// makes GetFloat return 0, so an unplayed level shows "0 planes" rather than a blank. For
	/// example, a stored 7 under "jamaica_cp" displays as "7 planes".
	/// </summary>
	void checkForScores()
	{
		//display the scores from playerprefs
		jamaica_cp.text = PlayerPrefs.GetFloat("jamaica_cp").ToString() + " planes";
		newyork_cp.text = PlayerPrefs.GetFloat("newyork_cp").ToString() + " planes";
		ontario_cp.text = PlayerPrefs.GetFloat("ontario_cp").ToString() + " planes";
		rockymt_cp.text = PlayerPrefs.GetFloat("rockymt_cp").ToString() + " planes";
		vancouver_cp.text = PlayerPrefs.GetFloat("vancouver_cp").ToString() + " planes";
		castlegar_cp.text = PlayerPrefs.GetFloat("castlegar_cp").ToString() + " planes";
		losangeles_cp.text = PlayerPrefs.GetFloat("losangeles_cp").ToString() + " planes";
		boston_cp.text = PlayerPrefs.GetFloat("boston_cp").ToString() + " planes";
		// The _bt and _m100 keys get no unit suffix, so a stored 12.5 shows as plain "12.5".
		// Float.ToString uses the current culture, so the decimal separator can differ between
		// machines.
		jamaica_bt.text = PlayerPrefs.GetFloat("jamaica_bt").ToString();
		newyork_bt.text = PlayerPrefs.GetFloat("newyork_bt").ToString();
		ontario_bt.text = PlayerPrefs.GetFloat("ontario_bt").ToString();
		rockymt_bt.text = PlayerPrefs.GetFloat("rockymt_bt").ToString();
		vancouver_bt.text = PlayerPrefs.GetFloat("vancouver_bt").ToString();
		castlegar_bt.text = PlayerPrefs.GetFloat("castlegar_bt").ToString();
		losangeles_bt.text = PlayerPrefs.GetFloat("losangeles_bt").ToString();
		boston_bt.text = PlayerPrefs.GetFloat("boston_bt").ToString();
		jamaica_tt.text = PlayerPrefs.GetFloat("jamaica_tt").ToString() + " planes";
		newyork_tt.text = PlayerPrefs.GetFloat("newyork_tt").ToString() + " planes";
		ontario_tt.text = PlayerPrefs.GetFloat("ontario_tt").ToString() + " planes";
		rockymt_tt.text = PlayerPrefs.GetFloat("rockymt_tt").ToString() + " planes";
		vancouver_tt.text = PlayerPrefs.GetFloat("vancouver_tt").ToString() + " planes";
		castlegar_tt.text = PlayerPrefs.GetFloat("castlegar_tt").ToString() + " planes";
		losangeles_tt.text = PlayerPrefs.GetFloat("losangeles_tt").ToString() + " planes";
		boston_tt.text = PlayerPrefs.GetFloat("boston_tt").ToString() + " planes";
		jamaica_m100.text = PlayerPrefs.GetFloat("jamaica_m100").ToString();
		newyork_m100.text = PlayerPrefs.GetFloat("newyork_m100").ToString();
		ontario_m100.text = PlayerPrefs.GetFloat("ontario_m100").ToString();
		rockymt_m100.text = PlayerPrefs.GetFloat("rockymt_m100").ToString();
		vancouver_m100.text = PlayerPrefs.GetFloat("vancouver_m100").ToString();
		castlegar_m100.text = PlayerPrefs.GetFloat("castlegar_m100").ToString();
		losangeles_m100.text = PlayerPrefs.GetFloat("losangeles_m100").ToString();
		boston_m100.text = PlayerPrefs.GetFloat("boston_m100").ToString();
		// GetString returns an empty string for a missing key, so the empty-string test is what
		// catches a time that was never saved. The key is read twice: once to test and once to
		// assign.
		if (PlayerPrefs.GetString ("regFireExtinguishString")!=null && PlayerPrefs.GetString ("regFireExtinguishString")!="")
		{
			castlegar_fire_reg.text = PlayerPrefs.GetString ("regFireExtinguishString");
		}
		else 
		{
			// Shown when no regular-fire time has been stored.
			castlegar_fire_reg.text = "00:00";
		}
		// Same fallback as the regular-fire time, but for the separate "largeFireExtinguishString"
		// key.
		if (PlayerPrefs.GetString ("largeFireExtinguishString")!=null && PlayerPrefs.GetString ("largeFireExtinguishString")!="")
		{
			castlegar_fire_large.text = PlayerPrefs.GetString ("largeFireExtinguishString");
		}
		else 
		{
			castlegar_fire_large.text = "00:00";
		}
	}

	/// <summary>
	/// Each achievement has its own integer key. Only the exact value 1 hides the matching overlay.
	/// A missing key reads as 0, and any other value also leaves the overlay active. This method
	/// only ever deactivates objects, so overlays start active in the scene and never come back on
	/// here.
	/// </summary>
	void checkForAchievements()
	{
		//hide the locked overlay of each earned achievement
		if (PlayerPrefs.GetInt("AMjamaica")==1){
			BWAMjamaica.SetActive (false);
		}
		if (PlayerPrefs.GetInt("AMnewyork")==1){
			BWAMnewyork.SetActive (false);
		}
		if (PlayerPrefs.GetInt("AMontario")==1){
			BWAMontario.SetActive (false);
		}
		if (PlayerPrefs.GetInt("AMrockymt")==1){
			BWAMrockymt.SetActive (false);
		}
		if (PlayerPrefs.GetInt("AMvancouver")==1){
			BWAMvancouver.SetActive (false);
		}
		if (PlayerPrefs.GetInt("AMcastlegar")==1){
			BWAMcastlegar.SetActive (false);
		}
		if (PlayerPrefs.GetInt("AMlosangeles")==1){
			BWAMlosangeles.SetActive (false);
		}
		if (PlayerPrefs.GetInt("AMboston")==1){
			BWAMboston.SetActive (false);
		}
		// The BT, CP, move100 and TT groups follow the same pattern as the AM group: one key per
		// city, built from the group prefix followed by the city name.
		if (PlayerPrefs.GetInt("BTjamaica")==1){
			BWBTjamaica.SetActive (false);
		}
		if (PlayerPrefs.GetInt("BTnewyork")==1){
			BWBTnewyork.SetActive (false);
		}
		if (PlayerPrefs.GetInt("BTontario")==1){
			BWBTontario.SetActive (false);
		}
		if (PlayerPrefs.GetInt("BTrockymt")==1){
			BWBTrockymt.SetActive (false);
		}
		if (PlayerPrefs.GetInt("BTvancouver")==1){
			BWBTvancouver.SetActive (false);
		}
		if (PlayerPrefs.GetInt("BTcastlegar")==1){
			BWBTcastlegar.SetActive (false);
		}
		if (PlayerPrefs.GetInt("BTlosangeles")==1){
			BWBTlosangeles.SetActive (false);
		}
		if (PlayerPrefs.GetInt("BTboston")==1){
			BWBTboston.SetActive (false);
		}
		if (PlayerPrefs.GetInt("CPjamaica")==1){
			BWCPjamaica.SetActive (false);
		}
		if (PlayerPrefs.GetInt("CPnewyork")==1){
			BWCPnewyork.SetActive (false);
		}
		if (PlayerPrefs.GetInt("CPontario")==1){
			BWCPontario.SetActive (false);
		}
		if (PlayerPrefs.GetInt("CProckymt")==1){
			BWCProckymt.SetActive (false);
		}
		if (PlayerPrefs.GetInt("CPvancouver")==1){
			BWCPvancouver.SetActive (false);
		}
		if (PlayerPrefs.GetInt("CPcastlegar")==1){
			BWCPcastlegar.SetActive (false);
		}
		if (PlayerPrefs.GetInt("CPlosangeles")==1){
			BWCPlosangeles.SetActive (false);
		}
		if (PlayerPrefs.GetInt("CPboston")==1){
			BWCPboston.SetActive (false);
		}
		if (PlayerPrefs.GetInt("move100jamaica")==1){
			BWmove100jamaica.SetActive (false);
		}
		if (PlayerPrefs.GetInt("move100newyork")==1){
			BWmove100newyork.SetActive (false);
		}
		if (PlayerPrefs.GetInt("move100ontario")==1){
			BWmove100ontario.SetActive (false);
		}
		if (PlayerPrefs.GetInt("move100rockymt")==1){
			BWmove100rockymt.SetActive (false);
		}
		if (PlayerPrefs.GetInt("move100vancouver")==1){
			BWmove100vancouver.SetActive (false);
		}
		if (PlayerPrefs.GetInt("move100castlegar")==1){
			BWmove100castlegar.SetActive (false);
		}
		if (PlayerPrefs.GetInt("move100losangeles")==1){
			BWmove100losangeles.SetActive (false);
		}
		if (PlayerPrefs.GetInt("move100boston")==1){
			BWmove100boston.SetActive (false);
		}
		if (PlayerPrefs.GetInt("TTjamaica")==1){
			BWTTjamaica.SetActive (false);
		}
		if (PlayerPrefs.GetInt("TTnewyork")==1){
			BWTTnewyork.SetActive (false);
		}
		if (PlayerPrefs.GetInt("TTontario")==1){
			BWTTontario.SetActive (false);
		}
		if (PlayerPrefs.GetInt("TTrockymt")==1){
			BWTTrockymt.SetActive (false);
		}
		if (PlayerPrefs.GetInt("TTvancouver")==1){
			BWTTvancouver.SetActive (false);
		}
		if (PlayerPrefs.GetInt("TTcastlegar")==1){
			BWTTcastlegar.SetActive (false);
		}
		if (PlayerPrefs.GetInt("TTlosangeles")==1){
			BWTTlosangeles.SetActive (false);
		}
		if (PlayerPrefs.GetInt("TTboston")==1){
			BWTTboston.SetActive (false);
		}
		// These keys have no city suffix, so each one drives a single overlay for the whole game
		// rather than one per level.
		if (PlayerPrefs.GetInt("landing")==1){
			BWlanding.SetActive (false);
		}
		if (PlayerPrefs.GetInt("takeoff")==1){
			BWtakeoff.SetActive (false);
		}
		if (PlayerPrefs.GetInt("fire")==1){
			BWfire.SetActive (false);
		}
		// The crash keys are separate flags, each compared to 1 on its own. Setting one of them
		// does not hide the overlays of the others.
		if (PlayerPrefs.GetInt("crash1")==1){
			BWcrash1.SetActive (false);
		}
		if (PlayerPrefs.GetInt("crash10")==1){
			BWcrash10.SetActive (false);
		}
		if (PlayerPrefs.GetInt("crash25")==1){
			BWcrash25.SetActive (false);
		}
		if (PlayerPrefs.GetInt("crash50")==1){
			BWcrash50.SetActive (false);
		}
		if (PlayerPrefs.GetInt("crash100")==1){
			BWcrash100.SetActive (false);
		}
	}

	/// <summary>
	/// LoadScene by name replaces the current scene, so this screen is rebuilt and Start runs again
	/// if the player comes back. The name must match a scene included in the build.
	/// </summary>
	public void selectCareerStats()
	{
		SceneManager.LoadScene ("CareerStats");
	}
	/// <summary>
	/// Returns to the scene named "Intro" the same way, with the same rule that the scene must be
	/// included in the build.
	/// </summary>
	public void selectIntro()
	{
		SceneManager.LoadScene ("Intro");
	}
}
