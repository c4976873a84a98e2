/*
 * Shows talk 3 one second after marking the pass over. When it closes, sibling "anim2" and tip 1
 * appear, and four seconds later the banner is hidden and "loading" loads with cur_level 122.
 */
using UnityEngine;
using DG.Tweening;


public class level_1_daozihua1 : MonoBehaviour {

	// Use this for initialization
	void Start () {

        timerManager.GetInstance().addTimer(1f, over1);
        GameManager.GetInstance().SetIsPassOver();
	
	}

    void callb1()
    {
        transform.parent.Find("anim2").gameObject.SetActive(true);
        GameManager.GetInstance().showTip(1);
        timerManager.GetInstance().addTimer(4f, over);
    }

    void over(int id, System.Object obj)
    {
        // If no ad_script instance exists, the scene stays put.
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
        GameManager.GetInstance().showTalk(3, callb1);
        
    }
}
