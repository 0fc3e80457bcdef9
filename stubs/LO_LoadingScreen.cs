// Stand-in for the loading-screen asset: it loads the scene at once, with no loading screen shown.
using UnityEngine;
using UnityEngine.SceneManagement;

public class LO_LoadingScreen : MonoBehaviour {
    public static void LoadScene(string sceneName) {
        Debug.Log("Loading " + sceneName);
        SceneManager.LoadScene(sceneName);
    }
}
