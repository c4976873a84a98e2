using UnityEngine;

public class over_g8 : MonoBehaviour {
    // Use this for initialization
    void Start() {
        // Appends "21" to scene 4's can-open list for the current level on every Start.
        GameInfoDataManager.GetInstance().addCanOpenName("21", 4);
    }

    // Update is called once per frame
    void Update() {

    }
}
