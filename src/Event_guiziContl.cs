using UnityEngine;

/// <summary>
/// An item close-up opened by PanelManager.Load: its "return" child closes it.
/// </summary>
public class Event_guiziContl : MonoBehaviour
{
    private Transform return_btn;

    void Awake()
    {
        return_btn = transform.Find("return");
        NewEventInterface.AddOnEvent(return_btn, Click);
    }

    public void Click(Transform tr)
    {
        if (tr == return_btn)
        {
            audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
            PanelManager.GetInstance().lastPanel(false);
        }
    }
}
