using UnityEngine;
using DG.Tweening;

public class loadingText : MonoBehaviour
{
    UnityEngine.UI.Text tt;
    // Use this for initialization
    void Start()
    {
        tt = transform.GetComponent<UnityEngine.UI.Text>();
        over();
    }
    void over()
    {
        tt.text = string.Empty;
        // OnKill restarts the dots, so the tween loops for as long as this object lives.
        tt.DOText(".....", 1f).OnKill(over);
    }
    // Update is called once per frame
    void Update()
    {
    }
}
