using UnityEngine;

//看到鬼手跳转回主场景
public class GameOverLook : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    // Level 7's saved data is cleared before the reload two seconds later, so level 7 restarts
	    // fresh.
	    GameInfoDataManager.GetInstance().deleLevelData(7);
        timerManager.GetInstance().addTimer(2f, reStartG);

        // LookGuiShou reads this pref to play talk 5.
        PlayerPrefs.SetInt("lookGS", 1);
	}

    void reStartG(int id, System.Object obj)
    {
        GameManager.GetInstance().loadLevel(7);
    }
	
	// Update is called once per frame
	void Update () {
	    
	}
}
