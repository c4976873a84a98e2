/*
 * Shows an about panel that pops in with a 0.4-second scale tween. Its close button plays the
 * button sound, shrinks the root, destroys the panel once that tween is killed, and tells
 * homePanel to show again.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class aboutPanel : MonoBehaviour
{

    private Transform close_btn;
    private Transform root;

    void Awake()
    {
        close_btn = transform.Find("root/close");
        root = transform.Find("root");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        EventInterface.AddOnEvent(close_btn.gameObject, this.gameObject, "onClick", "onClick");
    }

    public void onClick(GameObject go)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        root.DOScale(new Vector3(0, 0, 0), 0.4f).SetEase(Ease.InBack).OnKill(delegate()
            {
                Destroy(this.gameObject);
            });
        homePanel.instance.show();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
