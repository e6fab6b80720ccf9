/*
 * Requests an interstitial ad on start and shows it when this object is destroyed, if it has
 * loaded by then.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class ReklamKontrol : MonoBehaviour
{

    InterstitialAd interstitial;

    void RequestInterstitial()
    {
        string adUnitId = "YOUR_AD_UNIT_ID";
        
        interstitial = new InterstitialAd(adUnitId);

        AdRequest request = new AdRequest.Builder().AddTestDevice("TEST_DEVICE_ID_1").AddTestDevice("TEST_DEVICE_ID_2").Build(); 

        interstitial.LoadAd(request);
    }

    void Start()
    {
        RequestInterstitial();
    }

    private void OnDestroy()
    {
        Goster();
    }


    public void Goster()
    {
        // Does nothing if the ad has not finished loading.
        if(interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
}
