using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Registers a click on an object. "ButtononClick" goes through the object's Button, so it answers
/// only while the button is interactable; "onClick" goes through EventListener, which answers
/// whatever the Button's state.
/// </summary>
public class NewEventInterface
{
    public delegate void callBC(Transform tr);

    public static void AddOnEvent(Transform target, callBC callback, string type = "onClick")
    {
        if (type == "ButtononClick")
        {
            target.GetComponent<Button>().onClick.AddListener(() => callback(target));
            return;
        }
        EventListener listener = target.GetComponent<EventListener>();
        if (listener == null)
        {
            listener = target.gameObject.AddComponent<EventListener>();
        }
        listener.onClick += callback;
    }
}
