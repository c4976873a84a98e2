/*
 * Pops the panel in with an overshooting scale to 1 on every enable, and on a "close" click
 * shrinks it to 0 before deactivating it.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// 反弹的关闭
/// </summary>
public class close_sc : MonoBehaviour {
    Transform heid_btn;
	// Use this for initialization
	void Start () {
        heid_btn = transform.Find("close");
        NewEventInterface.AddOnEvent(heid_btn, Click, "onClick");
	}

    void OnEnable()
    {
        transform.DOScale(1f, 0.5f).SetEase(Ease.OutBack);
    }
    void Click(Transform tr)
    {
        // Scale is left at 0, so the next enable grows the panel from nothing.
        transform.DOScale(0f, 0.2f).SetEase(Ease.InBack).OnKill(()=>{
            this.transform.gameObject.SetActive(false);
        });
    }
}
