/*
 * Initializes Unity Ads on Awake, then on every start after the first five shows an ad every fifth
 * time, counting in a static field that outlives each instance.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdvertisementTest : MonoBehaviour
{

    private  static int CountAds = 0;
    // Use this for initialization
    void Awake()
    {
        

        if (Advertisement.isSupported)
        {
            Advertisement.Initialize("YOUR_GAME_ID", true);
        }
        else
        {
            Debug.Log("Platform not supported");
        }
    }

    void Start()
    {
       



        // CountAds is read before it is incremented, so Start with CountAds 5, 10, 15 shows an ad
        // and the first Start (0) never does.
        if(CountAds !=0 && CountAds % 5 == 0)
        {
            if (Advertisement.IsReady())
            {
                ShowOptions showOptions = new ShowOptions();
                showOptions.resultCallback = result =>
                {



                };
                Advertisement.Show(null, showOptions);
               
            }
        }
        CountAds++;
    }

}
