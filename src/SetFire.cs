using UnityEngine;

/// <summary>
/// Stores the "fire" pref that GetItem_op_L1_1 reads to pick which mask to show.
/// </summary>
public class SetFire : MonoBehaviour {

	// Use this for initialization
	void Start () {
        PlayerPrefs.SetInt("fire", 1);	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
