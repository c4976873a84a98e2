/*
 * Marks the pass as over and shows talk 2 after one second. When the talk closes, sibling "anim1"
 * plays with tip 1, and four seconds later the banner is hidden and the "loading" scene loads with
 * cur_level 122.
 */
using UnityEngine;
using DG.Tweening;


public class level_1_daozihua : MonoBehaviour {

	// Use this for initialization
	void Start () {

        timerManager.GetInstance().addTimer(1f, over1);
        GameManager.GetInstance().SetIsPassOver();
	
	}

    void callb1()
    {
        transform.parent.Find("anim1").gameObject.SetActive(true);
        GameManager.GetInstance().showTip(1);
        timerManager.GetInstance().addTimer(4f, over);
    }

    void over(int id, System.Object obj)
    {
        // Without an ad_script instance, nothing loads.
        if (ad_script.instance == null)
        {
            return;
        }

        ad_script.GetInstance().hiedBanner();
        GameManager.cur_level = 122;
        Application.LoadLevelAsync("loading");

    }
    void over1(int id, System.Object obj)
    {
        GameManager.GetInstance().showTalk(2, callb1);
        
    }
}
