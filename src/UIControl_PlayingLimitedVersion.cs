/*
 * Starts a time-trial run in the limited build: playFree sets the traffic pattern and mode on
 * GameManager, then a coroutine loads the scene for the airport chosen earlier while a loading bar
 * follows progress. buyNow returns to the unlock screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIControl_PlayingLimitedVersion : MonoBehaviour
{
    public GameObject LoadingScene;
    public Image LoadingBar;
    private AsyncOperation async;

    void Start ()
    {
        
    }

    public void buyNow()
    {
        SceneManager.LoadScene ("FreeVersion");
    }

    public void playFree()
    {
        GameManager.trafficPattern = GameManager.TrafficPattern.PatternA;
        GameManager.gameMode = GameMode.timeTrial;
        StartCoroutine (TimeTrialCoroutine ());
    }



    IEnumerator TimeTrialCoroutine()
    {
        LoadingScene.SetActive (true);

      	if(GameManager.airport == Airport.KingstonJamaica)
        {
            Debug.Log ("load kj");
            async = SceneManager.LoadSceneAsync ("KingstonJamaica", LoadSceneMode.Single);
        } 
        else if(GameManager.airport == Airport.TorontoIsland) //Toronto
        {
            Debug.Log ("load to");
            async = SceneManager.LoadSceneAsync ("TorontoIsland", LoadSceneMode.Single);
        }

        LoadingBar.fillAmount = 0;
        // The bar is updated once per frame until loading finishes; Single mode replaces this
        // scene, ending the coroutine with it.
        while (!async.isDone)
        {
            LoadingBar.fillAmount = async.progress;
            yield return null;
        }
    }

}
