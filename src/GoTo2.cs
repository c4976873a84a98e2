using UnityEngine;

//跳转过去的逻辑
public class GoTo2 : MonoBehaviour {
    public int level;
    public int nextStep;
    // Use this for initialization
    void Start()
    {
        // The step is saved at once, and the level pass follows 0.3 seconds later.
        timerManager.GetInstance().addTimer(0.3f, goToLevel);

        GameManager.SetLevel1Step(nextStep);

    }

    void goToLevel(int id, System.Object obj)
    {
        GameManager.passLevel(level);
    }

    // Update is called once per frame
    void Update () {
	
	}
}
