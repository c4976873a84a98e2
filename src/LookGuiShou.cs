using UnityEngine;


public class LookGuiShou : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("lookGS", 0) == 1)
        {
            GameManager.GetInstance().showTalk(5, null);
        }
        
    }
    // Update is called once per frame
    void Update()
    {

    }
}
