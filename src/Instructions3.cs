using UnityEngine;
using UnityEngine.SceneManagement;


public class Instructions3 : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		
	}


	/// <summary>
	/// Goes back one page to Instructions2, while selectNext continues on to Instructions4.
	/// </summary>
	public void selectIntro()
	{
		SceneManager.LoadScene ("Instructions2");
	}

	public void selectNext()
	{
		SceneManager.LoadScene ("Instructions4");
	}
}
