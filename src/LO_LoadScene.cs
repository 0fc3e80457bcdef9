/*
 * Hides the banner ad, ignoring any failure, then loads the named scene through LO_LoadingScreen.
 */
using UnityEngine;


public class LO_LoadScene : MonoBehaviour{

   

    public void  ChangeToScene(string sceneName)
	{
        try
        {

        FindObjectOfType<AdManager>().hideBanner();
        }catch(System.Exception)
        {

        }
		LO_LoadingScreen.LoadScene (sceneName);	
	}
}
