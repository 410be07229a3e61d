/*
 * Loads scenes by name after unloading all asset bundles and unused resources. With a loading
 * screen and bar assigned it loads asynchronously and fills the bar; otherwise it loads
 * synchronously. ExitGame quits the application.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneCtrl : MonoBehaviour
{
    public GameObject LoadingScreen;
    public Image LoadingSlider;

    public void ResourcesClean()
    {
        // Passing true also unloads objects already loaded from those bundles.
        AssetBundle.UnloadAllAssetBundles(true);
        Resources.UnloadUnusedAssets();
    }
	public void LoadTheScene(string c)
    {
        ResourcesClean();

        if (LoadingScreen != null && LoadingSlider != null)
        {
            StartCoroutine(LoadSceneIE(c));
        }
        else
        {
            SceneManager.LoadScene(c);
        }
    }

    public IEnumerator LoadSceneIE(string c)
    {
        LoadingScreen.SetActive(true);

        AsyncOperation operation = SceneManager.LoadSceneAsync(c);
        // While activation is held back, Unity stops reported progress at 0.9, so the loop can
        // show the bar before the scene switches.
        operation.allowSceneActivation = false;

        while (operation.isDone == false)
        {
            if (operation.progress < 0.9f)
            {
                LoadingSlider.fillAmount = operation.progress;
            }
            else
            {
                // From 0.9 on, only activation remains: the bar is shown full and activation is
                // allowed, after which isDone turns true and the loop ends.
                LoadingSlider.fillAmount = 1.0f;
                operation.allowSceneActivation = true;
            }       
            yield return null;
        }
    }
    public void ExitGame()
    {
        Application.Quit();
    }
}
