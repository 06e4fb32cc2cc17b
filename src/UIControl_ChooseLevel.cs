/*
 * Drives the airport-selection menu: it decides which levels are shown as owned, takes unlock
 * codes typed into a panel, and starts async scene loads with a progress bar. Start hides each
 * *_buy object whose PlayerPrefs ownership flag is 1, then, only when GameManager.enableMASiap is
 * true, resets every flag to 0 and grants flags again from stored bfs key pairs. submitButton
 * writes the same playerOwns_* keys, so PlayerPrefs is the shared state between code unlocks, the
 * bfs check and later scenes. Each selectLevelN sets static GameManager fields and then loads
 * "ChooseTrafficPattern" in Single mode, which replaces this scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIControl_ChooseLevel : MonoBehaviour {
     
	public GameObject LoadingScene;
	/// <summary>
	/// Filled by every load coroutine from AsyncOperation.progress, so it must be assigned in the
	/// inspector before any select method runs.
	/// </summary>
	public Image LoadingBar;
	public InputField inputField;
	/// <summary>
	/// The *_buy objects are optional: every use is null-checked, and each is deactivated once its
	/// airport's playerOwns_* flag is 1.
	/// </summary>
	public GameObject TorontoIsland_buy;
	public GameObject RockyMountain_buy;
	public GameObject LaGuardia_buy;
	public GameObject Vancouver_buy;
	public GameObject Castlegar_buy;
	public GameObject LosAngeles_buy;
	public GameObject Boston_buy;
	public GameObject UnlockPanel;
	/// <summary>
	/// Unlike the *_buy objects, the *_mas objects are never null-checked, so all seven must be
	/// assigned whenever GameManager.enableMASiap is true, or lockMASbyDefault throws.
	/// </summary>
	public GameObject toronto_island_mas;
	public GameObject rocky_mountain_mas;
	public GameObject laguardia_mas;
	public GameObject vancouver_mas;
	public GameObject castlegar_mas;
	public GameObject los_angeles_mas;
	public GameObject boston_mas;
	/// <summary>
	/// Cached in Start and used only to find the howToBuyPopup child; the popup methods fail if
	/// they are called before Start.
	/// </summary>
	RectTransform panelRectTransform;

	void Start() {
		panelRectTransform = GetComponent<RectTransform>();

		// GetInt returns 0 for a key that was never written, so a new install counts every airport
		// as unowned and leaves all buy objects visible.
		if(PlayerPrefs.GetInt("playerOwns_TorontoIsland") == 1 && TorontoIsland_buy != null){
			TorontoIsland_buy.SetActive(false);
		}
		if(PlayerPrefs.GetInt("playerOwns_Castlegar") == 1 && Castlegar_buy != null){
			Castlegar_buy.SetActive(false);
		}
		if(PlayerPrefs.GetInt("playerOwns_Boston") == 1){
			print("let's check");
			print(Boston_buy);
			if(Boston_buy != null) {
				Boston_buy.SetActive(false);
			}
		}
		if(PlayerPrefs.GetInt("playerOwns_RockyMountain") == 1 && RockyMountain_buy != null){
			RockyMountain_buy.SetActive(false);
		}
		if(PlayerPrefs.GetInt("playerOwns_LaGuardia") == 1 && LaGuardia_buy != null){
			LaGuardia_buy.SetActive(false);
		}
		if(PlayerPrefs.GetInt("playerOwns_Vancouver") == 1 && Vancouver_buy != null){
			Vancouver_buy.SetActive(false);
		}
		if(PlayerPrefs.GetInt("playerOwns_LosAngeles") == 1 && LosAngeles_buy != null){
			LosAngeles_buy.SetActive(false);
		}
		// Runs after the buy objects are already hidden from the stored flags, so a flag reset
		// inside configMASiap does not bring those objects back during this visit to the scene.
		configMASiap();
	}

	void configMASiap () {
		if(GameManager.enableMASiap == true){
			testMAP();
			// Order matters: every flag is first cleared to 0, and only airports whose bfs pair
			// passes in checkMASpurchases are set back to 1.
			lockMASbyDefault();
			checkMASpurchases();
		}
	}
	void testMAP () {
	}

	/// <summary>
	/// Places each overlay at a fixed grid spot (x steps of roughly 1066, rows at y 0 and 940),
	/// then writes 0 to all seven ownership keys, including flags set earlier by unlock codes.
	/// </summary>
	void lockMASbyDefault () {
		toronto_island_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(-2129, 940);
		rocky_mountain_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(-3200, 0);
		laguardia_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(-2129, 0);
		vancouver_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(-1066, 0);
		castlegar_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(-1066, 940);
		los_angeles_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
		boston_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(1, 940);
		PlayerPrefs.SetInt("playerOwns_TorontoIsland", 0);
		PlayerPrefs.SetInt("playerOwns_RockyMountain", 0);
		PlayerPrefs.SetInt("playerOwns_LaGuardia", 0);
		PlayerPrefs.SetInt("playerOwns_Vancouver", 0);
		PlayerPrefs.SetInt("playerOwns_Castlegar", 0);
		PlayerPrefs.SetInt("playerOwns_LosAngeles", 0);
		PlayerPrefs.SetInt("playerOwns_Boston", 0);
	}

	/// <summary>
	/// For each airport N from 1 to 7, the flag is granted only when both bfsN_first and
	/// bfsN_second exist and first minus second equals that airport's fixed constant. A missing key
	/// or any other difference leaves the flag at the 0 that lockMASbyDefault wrote. The overlay is
	/// also left where it was, and recept keeps only the last value read.
	/// </summary>
	void checkMASpurchases () {
		int recept = 0;
		if(PlayerPrefs.HasKey("bfs1_first") && PlayerPrefs.HasKey("bfs1_second")) {
			int bfsFirst = PlayerPrefs.GetInt("bfs1_first");
			recept = PlayerPrefs.GetInt("bfs1_second");
			if (bfsFirst - recept == 68415163 ){
				PlayerPrefs.SetInt("playerOwns_TorontoIsland", 1);
				// Moves the overlay to y 5700, away from its locked grid spot, which marks the
				// airport as purchased for this screen.
				toronto_island_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 5700);
			}
		}
		if(PlayerPrefs.HasKey("bfs2_first") && PlayerPrefs.HasKey("bfs2_second")) {
			int bfsFirst = PlayerPrefs.GetInt("bfs2_first");
			recept = PlayerPrefs.GetInt("bfs2_second");
			if (bfsFirst - recept == 64130819 ){
				PlayerPrefs.SetInt("playerOwns_RockyMountain", 1);
				rocky_mountain_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 5700);
			}
		}
		if(PlayerPrefs.HasKey("bfs3_first") && PlayerPrefs.HasKey("bfs3_second")) {
			int bfsFirst = PlayerPrefs.GetInt("bfs3_first");
			recept = PlayerPrefs.GetInt("bfs3_second");
			if (bfsFirst - recept == 96465655 ){
				PlayerPrefs.SetInt("playerOwns_LaGuardia", 1);
				laguardia_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 5700);
			}
		}
		if(PlayerPrefs.HasKey("bfs4_first") && PlayerPrefs.HasKey("bfs4_second")) {
			int bfsFirst = PlayerPrefs.GetInt("bfs4_first");
			recept = PlayerPrefs.GetInt("bfs4_second");
			if (bfsFirst - recept == 14013190 ){
				PlayerPrefs.SetInt("playerOwns_Vancouver", 1);
				vancouver_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 5700);
			}
		}
		if(PlayerPrefs.HasKey("bfs5_first") && PlayerPrefs.HasKey("bfs5_second")) {
			int bfsFirst = PlayerPrefs.GetInt("bfs5_first");
			recept = PlayerPrefs.GetInt("bfs5_second");
			if (bfsFirst - recept == 57877554 ){
				PlayerPrefs.SetInt("playerOwns_Castlegar", 1);
				castlegar_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 5700);
			}
		}
		if(PlayerPrefs.HasKey("bfs6_first") && PlayerPrefs.HasKey("bfs6_second")) {
			int bfsFirst = PlayerPrefs.GetInt("bfs6_first");
			recept = PlayerPrefs.GetInt("bfs6_second");
			if (bfsFirst - recept == 19656922 ){
				PlayerPrefs.SetInt("playerOwns_LosAngeles", 1);
				los_angeles_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 5700);
			}
		}
		if(PlayerPrefs.HasKey("bfs7_first") && PlayerPrefs.HasKey("bfs7_second")) {
			int bfsFirst = PlayerPrefs.GetInt("bfs7_first");
			recept = PlayerPrefs.GetInt("bfs7_second");
			if (bfsFirst - recept == 81860003 ){
				PlayerPrefs.SetInt("playerOwns_Boston", 1);
				boston_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 5700);
			}
		}												
	}

	public void hideMASiapPopup () {
		// Transform.Find looks up a direct child by name; if no child is named "howToBuyPopup",
		// the result is null and the next line throws.
		RectTransform howToBuyPopup = panelRectTransform.Find("howToBuyPopup") as RectTransform;
		// The popup is hidden and shown by moving it between y -2832 and 0; it is never
		// deactivated.
		howToBuyPopup.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,-2832);
	}

	public void showMASiapPopup () {
		RectTransform howToBuyPopup = panelRectTransform.Find("howToBuyPopup") as RectTransform;
		howToBuyPopup.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
	}

	public void quitGame() {
		Application.Quit();
	}

	void Update () {
		// Polled every frame: Return fires on key press, while KeypadEnter fires on key release.
		// submitButton runs whether or not the unlock panel is currently shown.
		if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter)) {
			submitButton();
		}
	}

	public void showUnlockPanel () {
		// Shows the panel by moving it to the origin, then clears and focuses the field so the
		// player can type a code at once.
		UnlockPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,   0);
		inputField.text = "";
		inputField.Select();
		inputField.ActivateInputField();
	}

	public void hideUnlockPanel () {
		// Moves the panel down to y -900 instead of disabling it, so the input field keeps its
		// state.
		UnlockPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,-900);
	}

	public void submitButton () {
		// The switch matches the exact field text, with no trimming, so " 2668" or an empty string
		// falls to default. Each known code writes its ownership flags, hides the matching buy
		// objects, and closes the panel.
		switch (inputField.text.ToString())
		{
			// This code grants all seven airports at once, repeating the single-airport steps of
			// the cases below.
			case ("1443"):
				PlayerPrefs.SetInt("playerOwns_TorontoIsland", 1);
				if(TorontoIsland_buy != null){
					TorontoIsland_buy.SetActive(false);
				}
				
				PlayerPrefs.SetInt("playerOwns_Castlegar", 1);
				if(Castlegar_buy != null){
					Castlegar_buy.SetActive(false);
				}
				
				PlayerPrefs.SetInt("playerOwns_Boston", 1);
				if(Boston_buy != null) {
					Boston_buy.SetActive(false);
				}
					
				PlayerPrefs.SetInt("playerOwns_RockyMountain", 1);
				if(RockyMountain_buy != null){
					RockyMountain_buy.SetActive(false);
				}
				
				PlayerPrefs.SetInt("playerOwns_LaGuardia", 1);
				if(LaGuardia_buy != null){
					LaGuardia_buy.SetActive(false);
				}
				
				PlayerPrefs.SetInt("playerOwns_Vancouver", 1);
				if(Vancouver_buy != null){
					Vancouver_buy.SetActive(false);
				}
				
				PlayerPrefs.SetInt("playerOwns_LosAngeles", 1);
				if(LosAngeles_buy != null){
					LosAngeles_buy.SetActive(false);
				}
				
			// Closes the panel only after the flags are written, so a later Start in this scene
			// sees the unlock.
			hideUnlockPanel();
			break;
			
			case ("2668"):
				PlayerPrefs.SetInt("playerOwns_TorontoIsland", 1);
				if(TorontoIsland_buy != null){
					TorontoIsland_buy.SetActive(false);
				}
			hideUnlockPanel();
			break;
			
			case ("3624"):
				PlayerPrefs.SetInt("playerOwns_Castlegar", 1);
				if(Castlegar_buy != null){
					Castlegar_buy.SetActive(false);
				}
			hideUnlockPanel();
			break;
			
			case ("4364"):
				// Logs the stored value before it is overwritten, showing whether Boston was
				// already owned.
				print("Boston set to " + PlayerPrefs.GetInt("playerOwns_Boston"));
				PlayerPrefs.SetInt("playerOwns_Boston", 1);
				if(Boston_buy != null) {
					Boston_buy.SetActive(false);
				}
			hideUnlockPanel();
			break;
			
			case ("5481"):
				PlayerPrefs.SetInt("playerOwns_RockyMountain", 1);
				if(RockyMountain_buy != null){
					RockyMountain_buy.SetActive(false);
				}
			hideUnlockPanel();
			break;
			
			case ("6974"):
				PlayerPrefs.SetInt("playerOwns_LaGuardia", 1);
				if(LaGuardia_buy != null){
					LaGuardia_buy.SetActive(false);
				}
			hideUnlockPanel();
			break;
			
			case ("7986"):
				PlayerPrefs.SetInt("playerOwns_Vancouver", 1);
				if(Vancouver_buy != null){
					Vancouver_buy.SetActive(false);
				}
			hideUnlockPanel();
			break;
			
			case ("8280"):
				PlayerPrefs.SetInt("playerOwns_LosAngeles", 1);
				if(LosAngeles_buy != null){
					LosAngeles_buy.SetActive(false);
				}
			hideUnlockPanel();
			break;
			
			// An unknown code leaves the panel open, then clears and refocuses the field so the
			// next attempt can be typed at once.
			default:
			inputField.text = "";
			inputField.Select();
			inputField.ActivateInputField();
			break;
		}
	}

	public void cancelButton () {
		// Closes the panel without reading or changing the input text; showUnlockPanel clears the
		// text on the next open.
		print("cancel");
		hideUnlockPanel();
	}

    //// Buttons ////

    // Menu Screen Buttons

    public void selectIntro()
    {
        Debug.Log("Please Wait");
        // Calls pleaseWait, which starts the Intro load coroutine.
        pleaseWait();
    }

    public void pleaseWait()
    {
        StartCoroutine(IntroCoroutine());
    }

    IEnumerator IntroCoroutine()
    {
        // In Single mode the current scene, including this object and its coroutine, is unloaded
        // once the Intro scene activates.
        AsyncOperation async = SceneManager.LoadSceneAsync("Intro", LoadSceneMode.Single);
        LoadingBar.fillAmount = 0f;
        while (!async.isDone)
        {
            // Unity reports progress up to about 0.9 while loading, so the bar rarely reaches full
            // before the new scene replaces this one.
            LoadingBar.fillAmount = async.progress;
            yield return null;
        }
    }

	//// Airport Selection Buttons ////

	// Kingston Jamaica
    public void selectLevel1(){
		// GameManager fields are static, so the airport and the two runway labels survive the
		// Single-mode scene load that follows.
		GameManager.airport = Airport.KingstonJamaica;
		GameManager.chooseRunwayButtonA = "RUNWAY 12";
		GameManager.chooseRunwayButtonB = "RUNWAY 30";
        // Every selectLevelN follows this shape: set the airport and the two runway label strings,
        // then start a coroutine identical to this one.
        StartCoroutine(Level1Coroutine());
    }

    IEnumerator Level1Coroutine()
    {
        // All eight level coroutines load the same "ChooseTrafficPattern" scene; the only
        // difference between levels is the GameManager values set just before.
        AsyncOperation async = SceneManager.LoadSceneAsync("ChooseTrafficPattern", LoadSceneMode.Single);
        LoadingBar.fillAmount = 0f;
        while (!async.isDone)
        {
            LoadingBar.fillAmount = async.progress;
            yield return null;
        }
    }
    //Toronto Island
	public void selectLevel2(){
		// The Toronto Island labels list three runways for each direction; a label is plain text
		// shown for one direction choice.
		GameManager.airport = Airport.TorontoIsland;
		GameManager.chooseRunwayButtonA = "RWYS 24,26,33";
		GameManager.chooseRunwayButtonB = "RWYS 06,08,15";
        StartCoroutine(Level2Coroutine());
    }

    IEnumerator Level2Coroutine()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync("ChooseTrafficPattern", LoadSceneMode.Single);
        LoadingBar.fillAmount = 0f;
        while (!async.isDone)
        {
            LoadingBar.fillAmount = async.progress;
            yield return null;
        }
    }
	
	// Rocky Mountain
    public void selectLevel3(){
		GameManager.airport = Airport.RockyMountain;
		GameManager.chooseRunwayButtonA = "RWYS 03, 30L, 30R";
		GameManager.chooseRunwayButtonB = "RWYS 21, 12L, 12R";
        StartCoroutine(Level3Coroutine());
    }

    IEnumerator Level3Coroutine()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync("ChooseTrafficPattern", LoadSceneMode.Single);
        LoadingBar.fillAmount = 0f;
        while (!async.isDone)
        {
            LoadingBar.fillAmount = async.progress;
            yield return null;
        }
    }
	// LaGuardia
    public void selectLevel4(){
		GameManager.airport = Airport.LaGuardia;
		GameManager.chooseRunwayButtonA = "RWYS 04, 13";
		GameManager.chooseRunwayButtonB = "RWYS 22, 31";
        StartCoroutine(Level4Coroutine());
    }

    IEnumerator Level4Coroutine()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync("ChooseTrafficPattern", LoadSceneMode.Single);
        LoadingBar.fillAmount = 0f;
        while (!async.isDone)
        {
            LoadingBar.fillAmount = async.progress;
            yield return null;
        }
    }
	// Vancouver
    public void selectLevel5(){
		GameManager.airport = Airport.Vancouver;
		GameManager.chooseRunwayButtonA = "RWYS 09, 17";
		GameManager.chooseRunwayButtonB = "RWYS 27, 35";
        StartCoroutine(Level5Coroutine());
    }

    IEnumerator Level5Coroutine()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync("ChooseTrafficPattern", LoadSceneMode.Single);
        LoadingBar.fillAmount = 0f;
        while (!async.isDone)
        {
            LoadingBar.fillAmount = async.progress;
            yield return null;
        }
    }
		// Castlegar
    public void selectLevel6(){
		GameManager.airport = Airport.Castlegar;
		GameManager.chooseRunwayButtonA = "RUNWAY 15";
		GameManager.chooseRunwayButtonB = "RUNWAY 33";
        StartCoroutine(Level6Coroutine());
    }

    IEnumerator Level6Coroutine()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync("ChooseTrafficPattern", LoadSceneMode.Single);
        LoadingBar.fillAmount = 0f;
        while (!async.isDone)
        {
            LoadingBar.fillAmount = async.progress;
            yield return null;
        }
    }
		// Los Angeles
    public void selectLevel7(){
		GameManager.airport = Airport.LosAngeles;
		GameManager.chooseRunwayButtonA = "RWYS 06LR, 07LR";
		GameManager.chooseRunwayButtonB = "RWYS 24LR, 25LR";
        StartCoroutine(Level7Coroutine());
    }

    IEnumerator Level7Coroutine()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync("ChooseTrafficPattern", LoadSceneMode.Single);
        LoadingBar.fillAmount = 0f;
        while (!async.isDone)
        {
            LoadingBar.fillAmount = async.progress;
            yield return null;
        }
    }
		// Boston
    public void selectLevel8(){
		// The select methods never check ownership flags; they load the level whenever they are
		// called.
		GameManager.airport = Airport.Boston;
		GameManager.chooseRunwayButtonA = "RWY 04LR, 09";
		GameManager.chooseRunwayButtonB = "RWY 32, 33L, 27";
        // Each click starts a new coroutine, so pressing a level button twice starts two loads of
        // the same scene.
        StartCoroutine(Level8Coroutine());
    }

    IEnumerator Level8Coroutine()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync("ChooseTrafficPattern", LoadSceneMode.Single);
        LoadingBar.fillAmount = 0f;
        while (!async.isDone)
        {
            LoadingBar.fillAmount = async.progress;
            yield return null;
        }
    }

}
