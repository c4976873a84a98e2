using UnityEngine;
using DG.Tweening;

public class loadingText : MonoBehaviour
{
    UnityEngine.UI.Text dotsText;
    // Use this for initialization
    void Start()
    {
        dotsText = transform.GetComponent<UnityEngine.UI.Text>();
        over();
    }
    void over()
    {
        dotsText.text = string.Empty;
        // OnKill restarts the dots, so the tween loops for as long as this object lives.
        dotsText.DOText(".....", 1f).OnKill(over);
    }
    // Update is called once per frame
    void Update()
    {
    }
}
