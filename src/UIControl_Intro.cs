/*
 * Runs the intro menu. On the first launch it stores a first-play time in PlayerPrefs, then hides
 * two notification panels and starts two coroutines that query web endpoints to decide whether to
 * show them. checkForUpdate sets GameManager.newVersionAvailable and then calls
 * setNewVersionNotification, which also requires the purchase flag. checkForNewGame waits a week
 * after first play and compares a server number with stored ones; if that number is newer and not
 * yet clicked, it shows the panel and fetches the link that buyNewGameInBrowser opens. The menu
 * buttons load scenes, and selectChooseLevel picks its scene from stored flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



public class UIControl_Intro : MonoBehaviour {

	/// <summary>
	/// Compared as an integer against the server value, and divided by 1000 for display, so 1605
	/// shows as "Version 1.605".
	/// </summary>
	private int installedGameVersion = 1605;
	public GameObject newVersionNotification;
	public GameObject newGameNotification;
	public Text versionText;

	public string am3d2_link;
	/// <summary>
	/// Filled from the server reply in checkForNewGame; buyNewGameInBrowser stores it so the same
	/// notification is not shown again.
	/// </summary>
	private int currentNewGameNotificationNumber;



	void Start ()
	{
		// GetInt returns 0 for a missing key, so this block runs only on the first launch. It
		// saves seconds since the Unix epoch, which checkForNewGame uses as the start of its wait.
		if(PlayerPrefs.GetInt("AM3DfirstPlay") != 1)
		{
			PlayerPrefs.SetInt("AM3DfirstPlay", 1);
			PlayerPrefs.SetInt("LastNewGameNotificationNumber", 0);

			System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
			double timestamp = (System.DateTime.UtcNow - epochStart).TotalSeconds;
			PlayerPrefs.SetInt("timeAM3DFirstPlayed", (int)timestamp);
		}

		// The panels start hidden and only appear when a request result turns them on.
		newVersionNotification.SetActive(false);
		StartCoroutine (checkForUpdate ());

		newGameNotification.SetActive(false);
		StartCoroutine(checkForNewGame());
			


		float currentVersion = installedGameVersion / 1000f;
		versionText.text = "Version " + currentVersion.ToString("F3");
	}

	public void openDirectDownloadVersionUpdate()
	{
		Application.OpenURL ("http://www.flightsimstudio.example/airportmadness3dupdate.php");
	}
		
	public void selectLocalHighScores()
	{
		SceneManager.LoadScene ("LocalHighScores");
	}

	public void selectInstructions()
	{
		SceneManager.LoadScene ("Instructions");
	}

	public void selectSettings()
	{
		SceneManager.LoadScene ("Settings");
	}

	public void selectChooseLevel()
	{
		// If either flag is set, the tutorial is skipped, and the purchase flag then chooses
		// between the level chooser and the free-version scene.
		if(PlayerPrefs.GetInt("tutorial_shown") == 1 || PlayerPrefs.GetInt("takeoff") == 1)
		{
			Debug.Log("tutorial_shown" + PlayerPrefs.GetInt("tutorial_shown") + "takeoff " + PlayerPrefs.GetInt("takeoff")  + ", so no tutorial");
			if (PlayerPrefs.GetInt ("free_version_purchased") == 1)
			{
				Debug.Log("free version purchased");
				StartCoroutine (ChooseLevelCoroutine ());
			}
			else
			{
				StartCoroutine (freeVersionCoroutine ());
			}
		}
		else
		{
			Debug.Log("tutorial_shown" + PlayerPrefs.GetInt("tutorial_shown") + "takeoff " + PlayerPrefs.GetInt("takeoff")  + ", so show tutorial");
			StartCoroutine (TutorialCoroutine ());

		}
	}


	IEnumerator TutorialCoroutine()
	{
		AsyncOperation async;
		async = SceneManager.LoadSceneAsync ("Tutorial", LoadSceneMode.Single);

		// Single mode replaces the intro scene; the loop only yields each frame until loading
		// finishes.
		while (!async.isDone)
		{
			yield return null;
		}
	}

	IEnumerator freeVersionCoroutine()
	{
		AsyncOperation async;
		async = SceneManager.LoadSceneAsync ("FreeVersion", LoadSceneMode.Single);

		while (!async.isDone)
		{
			yield return null;
		}
	}

	IEnumerator ChooseLevelCoroutine ()
	{
		AsyncOperation async;
		async = SceneManager.LoadSceneAsync ("ChooseLevel", LoadSceneMode.Single);

		while (!async.isDone)
		{
			yield return null;
		}
	}

	public void quitGame()
	{
		PlayerPrefs.Save ();
		Application.Quit ();
	}


	IEnumerator checkForUpdate()
	{

		WWW availableGameVersion = new WWW("http://www.flightsimstudio.example/tmp/am3d_updateAvailable.php"); 
		yield return availableGameVersion;
		print("available: " +  availableGameVersion.text);
		print("installed: " + installedGameVersion);

		int availableVersion;
		// A failed or non-numeric reply fails TryParse and counts as no update; for example,
		// "1610" is greater than 1605 and sets the flag.
		if(int.TryParse(availableGameVersion.text, out availableVersion) && availableVersion > installedGameVersion)
		{
			Debug.Log("A new version is available");
			GameManager.newVersionAvailable = true;
		}
		else
		{
			Debug.Log("You have the current version");
			GameManager.newVersionAvailable = false;
		}

		setNewVersionNotification ();


	}

	public void setNewVersionNotification ()
	{
		// The panel needs all three conditions: a newer version, the purchase flag equal to 1, and
		// direct-download updates not hidden.
		if (GameManager.newVersionAvailable && PlayerPrefs.GetInt ("free_version_purchased") == 1
			&& !GameManager.hideDirectDownloadUpdates)
		{
			newVersionNotification.SetActive(true);
			newVersionNotification.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "Update Available";
		}
	}



	IEnumerator checkForNewGame()
	{

		System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc); //used to convert current time to seconds
		double timestamp = (System.DateTime.UtcNow - epochStart).TotalSeconds;
		int timeInSecondsToWait = 604800; //a week
		// If the first play was at 1000000, checks start only after 1604800.
		int timeStampToWaitUntil = PlayerPrefs.GetInt("timeAM3DFirstPlayed") + timeInSecondsToWait;
		if(timestamp > timeStampToWaitUntil)
		{
			Debug.Log("enough time has elapsed.  Continue to check for new game");
		}
		else
		{
			int timeDiff = timeStampToWaitUntil - (int)timestamp;
			Debug.Log("too soon to bug the customer, " + timeDiff + " left.");
			yield break;
		}




		WWW newGameData = new WWW("http://www.flightsimstudio.example/tmp/am3d2_available/ios_available.php"); 
		yield return newGameData;
		// An unparsable reply ends the coroutine, so the panel stays hidden.
		if(!int.TryParse(newGameData.text, out currentNewGameNotificationNumber))
		{
			yield break;
		}

		Debug.Log("new " + currentNewGameNotificationNumber + " prev " + PlayerPrefs.GetInt("LastNewGameNotificationNumber"));

		if(currentNewGameNotificationNumber > PlayerPrefs.GetInt("LastNewGameNotificationNumber"))
		{
			Debug.Log("A new game is available, continue to check if clicked already: " + currentNewGameNotificationNumber);
		}
		else
		{
			Debug.Log("No new game: " + currentNewGameNotificationNumber);
			yield break;
		}

		// Stops when the stored clicked number has already reached this notification number.
		if(PlayerPrefs.GetInt("AM3D2_ad_clicked") >= currentNewGameNotificationNumber)
		{
			Debug.Log("the shit's been clicked");
			yield break;
		}


		{
			newGameNotification.SetActive(true);

			// The panel is shown before this request returns, so until the link arrives am3d2_link
			// keeps its earlier value for IsWebLink to judge.
			WWW newGameLink = new WWW("http://www.flightsimstudio.example/tmp/am3d2_available/ios_link.php"); 
			yield return newGameLink;
			am3d2_link = newGameLink.text;

		}
	}

	public void buyNewGameInBrowser()
	{
		// Only absolute http or https links are opened, but the click is recorded either way.
		if (IsWebLink (am3d2_link))
		{
			Application.OpenURL (am3d2_link);
		}

		Invoke ("hideAdAfterBrowserOpens", 0.5f);
		// Both keys take the current number, so checkForNewGame skips this notification until the
		// server number rises.
		PlayerPrefs.SetInt ("AM3D2_ad_clicked", currentNewGameNotificationNumber);
		PlayerPrefs.SetInt("LastNewGameNotificationNumber", currentNewGameNotificationNumber);
	}

	public void hideAdAfterBrowserOpens ()
	{
		newGameNotification.SetActive(false);
	}

	private static bool IsWebLink(string link)
	{
		System.Uri uri;
		return System.Uri.TryCreate(link, System.UriKind.Absolute, out uri)
			&& (uri.Scheme == System.Uri.UriSchemeHttp || uri.Scheme == System.Uri.UriSchemeHttps);
	}
}
