/*
 * Switches on the child "cn", "jp" or "en" that matches the system language, and every other
 * language falls back to "en".
 */
using UnityEngine;


public class l3_langue : MonoBehaviour {

	// Use this for initialization
	void Start () {
        string lang = string.Empty;
        var sl = Application.systemLanguage;
        if (sl == SystemLanguage.Chinese || sl == SystemLanguage.ChineseSimplified || sl == SystemLanguage.ChineseTraditional)
        {
            lang = "cn";
        }
        else if (sl == SystemLanguage.Japanese)
        {
            lang = "jp";
        }
        else
        {
            lang = "en";
        }

        // Only the chosen child is activated, and the others keep their scene state.
        transform.Find(lang).gameObject.SetActive(true);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
