/*
 * Shows a not-enough-gold box whose message and tip texts come from langChange. tipText is an
 * inspector reference that Awake fills, so it must be assigned. Either button plays the button
 * sound and closes the box with a 0.3-second shrink, destroying it when the tween is killed.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class messageBox : MonoBehaviour
{

    private Transform shop_btn;
    private Transform close_btn1;
    private Transform root;

    private Text message;

    public Text tipText;
    void Awake()
    {
        root = transform.Find("root");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        shop_btn = transform.Find("root/gotoShop");
        close_btn1 = transform.Find("root/close");
        message = transform.Find("root/message").GetComponent<Text>();

        EventInterface.AddOnEvent(shop_btn.gameObject, this.gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(close_btn1.gameObject, this.gameObject, "onClick", "onClick");

        message.text = langChange.NotEnoughGoldText();
        tipText.text = langChange.GoldBuysHintsText();
    }

    public void onClick(GameObject go)
    {
        Transform tr = go.transform;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == shop_btn)
        {
            // Only the shop button does more than close: it passes 30 to GameManager.showWaiting
            // before the box shrinks.
            GameManager.GetInstance().showWaiting(30);
        }
        root.DOScale(new Vector3(0, 0, 0), 0.3f).SetEase(Ease.InBack).OnKill(delegate()
            {
                Destroy(this.gameObject);
            });
    }

    // Update is called once per frame
    void Update()
    {

    }
}
