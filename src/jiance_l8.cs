/*
 * Calls onOpen once CallObj's scenePanel_common has both isOver15 and isOver16 set.
 */
using UnityEngine;

public class jiance_l8 : baseGuizi {
    // Use this for initialization
    void Start() {
        CallObj.GetComponent<scenePanel_common>().valueChange15 += new scenePanel_common.EventHandler(c15);
        CallObj.GetComponent<scenePanel_common>().valueChange16 += new scenePanel_common.EventHandler(c16);

    }
    /// <summary>
    /// The event's bool is ignored; change reads both flags directly, so onOpen runs again on every
    /// later event while both stay set.
    /// </summary>
    void c15(bool bo) {
        change();
    }
    void c16(bool bo) {
        change();
    }
    void change() {
        if (CallObj.GetComponent<scenePanel_common>().isOver15 && CallObj.GetComponent<scenePanel_common>().isOver16) {
            onOpen();
        }
    }
    // Update is called once per frame
    void Update() {

    }
}
