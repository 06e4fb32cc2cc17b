using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Second page. Despite its name, selectIntro steps back to Instructions here, not to Intro.
/// </summary>
public class Instructions2 : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		
	}


	public void selectIntro()
	{
		SceneManager.LoadScene ("Instructions");
	}

	public void selectNext()
	{
		SceneManager.LoadScene ("Instructions3");
	}
}
