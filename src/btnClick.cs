using UnityEngine;
using DG.Tweening;


/// <summary>
/// Forwards a click to the grandparent's Click1, passing this button's GameObject.
/// </summary>
public class btnClick : MonoBehaviour {

    // Use this for initialization
    void Start() {
        NewEventInterface.AddOnEvent(transform, new NewEventInterface.callBC(click), "onClick");
    }

    void click(Transform tr) {
        transform.parent.parent.SendMessage("Click1", this.gameObject);
    }
    // Update is called once per frame
    void Update() {

    }
}
