/*
 * Keeps one ad object across scenes, created on the first GetInstance, and checks the PlayerPrefs
 * flag "ads" before banners and interstitials. After buyDeleAD sets that flag to 1 and hides the
 * banner, showHiedBanner, RequestInter and showInter do nothing.
 */
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Banner and interstitial ads. Once ads are removed (PlayerPrefs "ads" is 1) neither is shown.
/// </summary>
public class ad_script : MonoBehaviour
{
    public static ad_script instance;

    public static ad_script GetInstance()
    {
        if (instance == null)
        {
            GameObject obj = new GameObject();
            obj.name = "ad_script";
            DontDestroyOnLoad(obj);
            instance = obj.AddComponent(typeof(ad_script)) as ad_script;
        }
        return instance;
    }

    bool adsRemoved()
    {
        // A missing key reads as 0, so ads stay on until the flag is set.
        return PlayerPrefs.GetInt("ads", 0) == 1;
    }

    public void showHiedBanner()
    {
        if (adsRemoved())
        {
            return;
        }
        Advertisement.Banner.Show("banner");
    }

    public void hiedBanner()
    {
        Advertisement.Banner.Hide();
    }

    public void RequestInter()
    {
        // The ads are initialized at most once, while not yet initialized.
        if (!adsRemoved() && !Advertisement.isInitialized)
        {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        }
    }

    public void showInter()
    {
        // When the "video" placement isn't ready, nothing is shown and the call isn't retried.
        if (!adsRemoved() && Advertisement.IsReady("video"))
        {
            Advertisement.Show("video");
        }
    }

    public void buyDeleAD()
    {
        PlayerPrefs.SetInt("ads", 1);
        hiedBanner();
    }
}
