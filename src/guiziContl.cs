using UnityEngine;

/// <summary>
/// A cabinet close-up inside a level view: its "return" child hides it.
/// </summary>
public class guiziContl : MonoBehaviour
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
            gameObject.SetActive(false);
        }
    }
}
