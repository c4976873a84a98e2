/*
 * When enabled, shows "ok" and sets isOver12 on the last panel in PanelManager.panelList if that
 * panel is named "scene1"; otherwise it shows "nor".
 */
using UnityEngine;
using System.Collections.Generic;


public class L3_event_bolisp : MonoBehaviour {

    void OnEnable()
    {
        List<GameObject> list = PanelManager.GetInstance().panelList;
        if (list == null)
        {
            return;
        }
        // Only the last entry of the list is checked, and earlier panels are ignored.
        if (list[list.Count - 1].name == "scene1")
        {
            transform.Find("ok").gameObject.SetActive(true);
            transform.Find("nor").gameObject.SetActive(false);
            list[list.Count - 1].GetComponent<scenePanel_common>().isOver12 = true;
        }
        else
        {
            transform.Find("ok").gameObject.SetActive(false);
            transform.Find("nor").gameObject.SetActive(true);
        }
    }
	// Update is called once per frame
	void Update () {
	    
	}
}
