using UnityEngine;
using DG.Tweening;


/// <summary>
/// Same forwarding as btnClick, but triggered by a mouse release on this object's collider.
/// </summary>
public class btnClick_c : MonoBehaviour {
    // Use this for initialization
    void Start() {

    }

    void OnMouseUp() {         
            transform.parent.parent.SendMessage("Click1", this.gameObject);
    }

    // Update is called once per frame
    void Update() {

    }
}
