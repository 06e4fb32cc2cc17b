/*
 * Sets up the runway-choice screen from values held in GameManager: on start it copies the two
 * button labels and shows only the diagram pair for the current airport. Choosing pattern A or B
 * stores that choice in GameManager before loading the ChooseGameMode scene in the background,
 * with LoadingBar following the load. Going back loads ChooseLevel directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIControl_ChooseTrafficPattern : MonoBehaviour {

	public GameObject LoadingScene;
	public Image LoadingBar;
	public Text ButtonA;
	public Text ButtonB;
	/// <summary>
	/// Diagrams come in pairs, one pair per airport. Every field must be assigned in the Inspector,
	/// because hideAllDiagrams calls SetActive on each of them.
	/// </summary>
	public GameObject kj12;
	public GameObject kj30;
	public GameObject to15;
	public GameObject to33;
	public GameObject rm03;
	public GameObject rm21;
	public GameObject lg04;
	public GameObject lg22;
	public GameObject vh09;
	public GameObject vh27;
	public GameObject cg34;
	public GameObject cg16;
	public GameObject la0607;
	public GameObject la2425;
	public GameObject bo0409;
	public GameObject bo3233;


	void Start() {
		ButtonA.text = GameManager.chooseRunwayButtonA;
		ButtonB.text = GameManager.chooseRunwayButtonB;
		// Hiding everything before showing the current pair leaves exactly two diagrams visible,
		// whatever state the scene was saved in.
		hideAllDiagrams();
		showCorrectDiagrams();
	}

	void hideAllDiagrams () {
		kj12.SetActive(false);
		kj30.SetActive(false);
		to15.SetActive(false);
		to33.SetActive(false);
		rm03.SetActive(false);
		rm21.SetActive(false);
		lg04.SetActive(false);
		lg22.SetActive(false);
		vh09.SetActive(false);
		vh27.SetActive(false);
		cg16.SetActive(false);
		cg34.SetActive(false);
		la0607.SetActive(false);
		la2425.SetActive(false);
		bo0409.SetActive(false);
		bo3233.SetActive(false);
	}
	void showCorrectDiagrams () {
		// An airport value with no matching case leaves every diagram hidden.
		switch (GameManager.airport)
		{
			case Airport.KingstonJamaica:
				kj12.SetActive(true);
				kj30.SetActive(true);
			break;
			case Airport.TorontoIsland:
				to15.SetActive(true);
				to33.SetActive(true);
			break;
			case Airport.RockyMountain:
				rm03.SetActive(true);
				rm21.SetActive(true);
			break;
			case Airport.LaGuardia:
				lg04.SetActive(true);
				lg22.SetActive(true);
			break;
			case Airport.Vancouver:
				vh09.SetActive(true);
				vh27.SetActive(true);
			break;
			case Airport.Castlegar:
				cg16.SetActive(true);
				cg34.SetActive(true);
			break;
			case Airport.LosAngeles:
				la0607.SetActive(true);
				la2425.SetActive(true);
			break;
			case Airport.Boston:
				bo0409.SetActive(true);
				bo3233.SetActive(true);
			break;
		}
	}

    // Back to Level Select
    public void selectChooseLevel()
    {
        SceneManager.LoadScene("ChooseLevel", LoadSceneMode.Single);
    }

    // Pattern A 
    public void trafficPatternA()
    {
		// The pattern is set before the load starts, so the next scene can read it.
		GameManager.trafficPattern = GameManager.TrafficPattern.PatternA;
        StartCoroutine(trafficPatternACoroutine());
    }

    IEnumerator trafficPatternACoroutine()
    {
        // Single mode replaces this scene once loading finishes, which destroys this object and
        // ends the loop.
        AsyncOperation async = SceneManager.LoadSceneAsync("ChooseGameMode", LoadSceneMode.Single);
        LoadingBar.fillAmount = 0f;
        while (!async.isDone)
        {
            LoadingBar.fillAmount = async.progress;
            yield return null;
        }
    }

    // Pattern B
    public void trafficPatternB()
    {
		GameManager.trafficPattern = GameManager.TrafficPattern.PatternB;
        StartCoroutine(trafficPatternBCoroutine());
    }

    IEnumerator trafficPatternBCoroutine()
    {
        // The loading panel is activated before the load starts, so the bar is visible from the
        // first frame.
        LoadingScene.SetActive(true);
        AsyncOperation async = SceneManager.LoadSceneAsync("ChooseGameMode", LoadSceneMode.Single);
        LoadingBar.fillAmount = 0f;
        while (!async.isDone)
        {
            LoadingBar.fillAmount = async.progress;
            yield return null;
        }
    }

}
