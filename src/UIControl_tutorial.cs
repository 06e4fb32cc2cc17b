/*
 * Marks the tutorial as shown as soon as the scene starts. GotIt sends the player on according to
 * the free_version_purchased flag that unlock sets: to ChooseLevel if purchased, otherwise to the
 * FreeVersion unlock screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIControl_tutorial : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
        PlayerPrefs.SetInt ("tutorial_shown", 1);
    }

    public void GotIt()
    {
        if (PlayerPrefs.GetInt ("free_version_purchased") == 1)
        {
            StartCoroutine (ChooseLevelCoroutine ());
        }
        else
        {
            StartCoroutine (freeVersionCoroutine ());
        }

    }


    IEnumerator freeVersionCoroutine ()
    {
        AsyncOperation async;
        async = SceneManager.LoadSceneAsync ("FreeVersion", LoadSceneMode.Single);

        // Nothing is shown while waiting; the loop only yields each frame until the new scene
        // replaces this one.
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

}
