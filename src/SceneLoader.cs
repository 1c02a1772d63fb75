/*
 * Shows the optional loading screen and waits three seconds. It then loads the given build index
 * asynchronously, yielding each frame until loading finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SceneLoader : MonoBehaviour
{

    public GameObject LoadingScreen;

    public void LoadScene(int index)
    {
        if(LoadingScreen != null)
        {
            LoadingScreen.SetActive(true);
        }

        StartCoroutine(LoadNewScene(index));
    }


    IEnumerator LoadNewScene(int index)
    {
        yield return new WaitForSeconds(3);


        AsyncOperation async = Application.LoadLevelAsync(index);

        while (!async.isDone)
        {
            yield return null;
        }
    }
}
