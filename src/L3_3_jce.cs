/*
 * Shows up to four numbered children, each when getbool accepts the panel PanelManager returns for
 * the matching checkTrans field and checkbool value, then calls onOpen once every child is active.
 */
using UnityEngine;

public class L3_3_jce : baseGuizi {
    // Use this for initialization
    void OnEnable() {
        Transform c1 = PanelManager.GetInstance().GetPanel(checkTrans1);
        if (getbool(c1, checkbool1)) {
            transform.Find("1").gameObject.SetActive(true);
        }
        Transform c2 = PanelManager.GetInstance().GetPanel(checkTrans2);
        if (getbool(c2, checkbool2)) {
            transform.Find("2").gameObject.SetActive(true);
        }
        Transform c3 = PanelManager.GetInstance().GetPanel(checkTrans3);
        if (getbool(c3, checkbool3)) {
            transform.Find("3").gameObject.SetActive(true);
        }
        Transform c4 = PanelManager.GetInstance().GetPanel(checkTrans4);
        if (getbool(c4, checkbool4)) {
            transform.Find("4").gameObject.SetActive(true);
        }
        checkAllShown();
    }
    /// <summary>
    /// Counts all children, not only the four numbered ones; nothing here hides them, so children
    /// shown during an earlier enable stay active.
    /// </summary>
    void checkAllShown() {
        for (int i = 0; i < transform.childCount; i++) {
            if (!transform.GetChild(i).gameObject.activeSelf)
                return;
        }
        onOpen();
    }
    void Update() {

    }
}
