/*
 * About once a second, shows "Button" while Unity Ads is initialized and has an ad ready, and
 * hides it otherwise; with cur_level 0 the button is left untouched.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class showADMoveImage : MonoBehaviour {


    float tick;
    // Use this for initialization
    void Start()
    {
        tick = 0;
    }

    // Update is called once per frame
    void Update()
    {
        tick += Time.deltaTime;
        if (tick>=1)
        {
            check();
            // Resetting to 0 drops any overshoot, so each check waits at least a full second.
            tick = 0;
        }
    }


    void check()
    {
        if (GameManager.cur_level == 0)
        {
            return;
        }

        if (Advertisement.isInitialized &&
            Advertisement.IsReady())
        {
            transform.Find("Button").gameObject.SetActive(true );
        }
        else
        {
            transform.Find("Button").gameObject.SetActive(false);
        }
    }
}
