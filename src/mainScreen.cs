/*
 * Waits ten seconds after Awake, then makes one native banner load attempt.
 */
using System.Collections;
using UnityEngine;

public class mainScreen : MonoBehaviour
{

    public int thisScreen;
public GameObject fbPannel;
    int i = 1;

    void Awake()
    {
        StartCoroutine(changeAd());
    }


    IEnumerator changeAd()
    {




        yield return new WaitForSeconds(10);
        // If that load returns false, the native panel is hidden and the AdManager banner is shown
        // instead.
        if(!fbPannel.GetComponent<NativeBannerAdScene>().LoadAd("YOUR_PLACEMENT_ID")){

fbPannel.SetActive(false);
 FindObjectOfType<AdManager>().showBanner();
       
        }

    }

    void Update()
    {
    }
}
