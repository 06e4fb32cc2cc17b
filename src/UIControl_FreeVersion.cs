/*
 * Runs the unlock screen of the limited build. On Start it records the first launch time in
 * PlayerPrefs and moves a saved buyPhase from the regular price to a 20% offer after two days,
 * then to a 33% offer two days later, then back to the 20% offer once the 33% window ends. The
 * phase picks the header, price and layout, and buyNow reads the same saved phase to choose a
 * checkout page. Typed keys are checked by unlock, which sets free_version_purchased on a match
 * and loads ChooseLevel. The level buttons set GameManager.airport before loading
 * PlayingLimitedVersion, which reads it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIControl_FreeVersion : MonoBehaviour
{
    public GameObject LoadingScene;
    public Image LoadingBar;

    public InputField inputField;

    public GameObject wrong_key;
    public GameObject opening_browser_window;

    public GameObject header;
    public GameObject price;
    public GameObject reg_price;
    public GameObject sale_stamp;
    public GameObject buyButton;

    // Use this for initialization
    void Start ()
    {
        wrong_key.SetActive (false);
        opening_browser_window.SetActive (false);
        reg_price.SetActive (false);
        sale_stamp.SetActive (false);

        //firstPlayed is the first time the app is opened.  buyPhase is 1, which is the regular price  to unlock
        System.DateTime epochStart = new System.DateTime (1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc); //used to convert current time to seconds
        double timestamp;
        // GetInt returns 0 for a missing key, so a fresh install enters this block once; it saves
        // the launch time in whole seconds since 1970 UTC and starts at phase 1.
        if (PlayerPrefs.GetInt ("firstPlayed") != 1)
        {
            timestamp = (System.DateTime.UtcNow - epochStart).TotalSeconds;
            PlayerPrefs.SetInt ("timeFirstPlayed", (int)timestamp);
            PlayerPrefs.SetInt ("firstPlayed", 1);
            PlayerPrefs.SetInt ("buyPhase", 1);
        }


        //if the free version has been played but it is not yet 20% off time, wait the 172,800 seconds (two days), then show the 20% off
        if (PlayerPrefs.GetInt ("firstPlayed") == 1 && PlayerPrefs.GetInt ("offered20") != 1)
        {
            timestamp = (System.DateTime.UtcNow - epochStart).TotalSeconds;
            double timeToWait = 172800;

            if (timestamp > (PlayerPrefs.GetInt ("timeFirstPlayed") + timeToWait))
            {
                PlayerPrefs.SetInt ("time20PercentOffered", (int)timestamp);
                PlayerPrefs.SetInt ("offered20", 1);
                PlayerPrefs.SetInt ("buyPhase", 2);
            }
        }


        //If player played and already started 20 % phase, and the 20% off time already finished, then show the 33% off for 100,800 seconds, then show 20% off again
        if (PlayerPrefs.GetInt ("firstPlayed") == 1 && PlayerPrefs.GetInt ("offered20") == 1 && PlayerPrefs.GetInt ("offered33") != 1)
        {
            timestamp = (System.DateTime.UtcNow - epochStart).TotalSeconds;
            double timeToWait = 172800;

            if (timestamp > (PlayerPrefs.GetInt ("time20PercentOffered") + timeToWait))
            {
                PlayerPrefs.SetInt ("time33PercentOffered", (int)timestamp);
                PlayerPrefs.SetInt ("offered33", 1);
                PlayerPrefs.SetInt ("buyPhase", 3);
            }
        }


        //if the 33% offer time is up, restart the 20% off
        if (PlayerPrefs.GetInt ("firstPlayed") == 1 && PlayerPrefs.GetInt ("offered20") == 1 && PlayerPrefs.GetInt ("offered33") == 1)
        {
            timestamp = (System.DateTime.UtcNow - epochStart).TotalSeconds;
            double timeToWait = 100800;
            if (timestamp > (PlayerPrefs.GetInt ("time33PercentOffered") + timeToWait))
            {
                PlayerPrefs.SetInt ("buyPhase", 2);
            }
        }


        // Any value outside 1 to 3 falls to the default and shows the regular price.
        switch (PlayerPrefs.GetInt ("buyPhase"))
        { 
            case 1:
                header.GetComponent<Text>().text = "UNLOCK THE FULL VERSION";
                price.GetComponent<Text>().text = "USD $14.99";
                break;

            case 2:
                header.GetComponent<Text>().text = "SAVE 20% ON THE FULL VERSION";
                price.GetComponent<Text>().text = "USD $11.99";
                reg_price.SetActive (true);
                // In discounted phases reg_price is shown and the price and buy button move to
                // fixed anchored positions; phase 1 leaves them where the scene placed them.
                price.GetComponent<RectTransform>().anchoredPosition = new Vector3(-99, -182, 1);
                buyButton.GetComponent<RectTransform>().anchoredPosition = new Vector3(256, -152, 1);
                break;

            case 3:
                header.GetComponent<Text>().text = "TODAY ONLY! SAVE 33% ON THE FULL VERSION";
                price.GetComponent<Text>().text = "USD $9.99";
                reg_price.SetActive (true);
                sale_stamp.SetActive (true);
                price.GetComponent<RectTransform>().anchoredPosition = new Vector3(-99, -182, 1);
                buyButton.GetComponent<RectTransform>().anchoredPosition = new Vector3(256, -152, 1);
            break;

            default:
                header.GetComponent<Text>().text = "UNLOCK THE FULL VERSION";
                price.GetComponent<Text>().text = "USD $14.99";
                break;
        }
    }

    void Update ()
    {
        // Pressing Enter runs the same key check as the unlock button.
        if (Input.GetKeyDown (KeyCode.Return))
        {
            unlock ();
        }
    }

    public void unlock()
    {
        string code = inputField.text;
        // After trimming whitespace from both ends, the comparison is exact and case-sensitive, so
        // input must equal one of the five literals character for character.
        code = code.Trim();


         if(code == "C5ECCE123D37C93266158BB284E34" || code == "847FDED5E5CE6B85692991EE5CE27" || code =="DBEBD1BD1F916F44641DB581E75C6" || code =="33A6DC69EC9F26F9584C6C266ECE3" || code =="85AF87BFE3A5C91B8F3EF9B55BB6F")
         {
             Debug.Log ("unlocked!");
             wrong_key.SetActive (false);
             opening_browser_window.SetActive (false);
             // The tutorial scene reads this flag to send the player to ChooseLevel instead of
             // back to this screen.
             PlayerPrefs.SetInt ("free_version_purchased", 1);
             SceneManager.LoadScene ("ChooseLevel");
         }
         else
         {
             wrong_key.SetActive (true);
         }

    
    }

    public void selectIntro()
    {
        SceneManager.LoadScene ("Intro");
    }


    public void selectLevel1()
    {
        Debug.Log ("kj selected");
        // GameManager.airport is static and is read in the PlayingLimitedVersion scene to pick
        // which airport scene to load.
        GameManager.airport = Airport.KingstonJamaica;
        SceneManager.LoadScene ("PlayingLimitedVersion");
    }
   

    public void selectLevel2()
    {
        Debug.Log ("to selected");
        GameManager.airport = Airport.TorontoIsland;
        SceneManager.LoadScene ("PlayingLimitedVersion");
    }


    public void buyNow()
    {
        opening_browser_window.SetActive (true);
        // Invoke finds the method by its name string, so renaming hideBrowserLoadingMessage would
        // leave the message open instead of hiding it after 2 seconds.
        Invoke ("hideBrowserLoadingMessage", 2);

        // The page is chosen from the same buyPhase that Start used for the displayed price, so
        // the checkout matches the shown offer.
        switch (PlayerPrefs.GetInt ("buyPhase"))
        { 
            case 1:
                Application.OpenURL ("https://sites.fastspring.com/examplestudio/checkout/am3dfreeunlock100");
                break;

            case 2:
                Application.OpenURL ("https://sites.fastspring.com/examplestudio/checkout/am3dfreeunlock80");
                break;

            case 3:
                Application.OpenURL ("https://sites.fastspring.com/examplestudio/checkout/am3dfreeunlock67");
                break;
             
            default:
                Application.OpenURL ("https://sites.fastspring.com/examplestudio/checkout/am3dfreeunlock100");
                break;

        }
    }

    public void hideBrowserLoadingMessage()
    {
        opening_browser_window.SetActive (false);
    }
}
