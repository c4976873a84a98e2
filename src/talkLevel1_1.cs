using UnityEngine;


public class talkLevel1_1 : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {
        

        // The "level1_1" pref makes this opening talk play only once per save.
        if (PlayerPrefs.GetInt("level1_1", 0) == 0)
        {
            PlayerPrefs.SetInt("level1_1", 1);
            GameManager.GetInstance().showTalk(1, callb);
        }

        
    }
    void callb()
    {
        transform.Find("anim").gameObject.SetActive(true);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
