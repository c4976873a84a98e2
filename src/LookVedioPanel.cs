/*
 * Shows a one-time offer panel with a watch-video button and a rating button, its texts read from
 * otherInfo entries 1 to 6. Whether each offer was already used is kept in PlayerPrefs under
 * lookVedio and hasPJ, and Awake greys out a button whose flag is 1. Any click plays the button
 * sound and closes the panel with a shrinking tween, destroying it when the tween is killed.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class LookVedioPanel : MonoBehaviour
{

    private Transform vedio_btn;
    private Transform pj_btn;

    private Transform close_btn1;
    private Transform root;

    private Text TitleText;
    private Text contentText;
    private Text contentText1;
    private Text contentText2;

    private string appl;

    private int pageCount = 5;
    private int nowPage = 1;

    void Awake()
    {
        vedio_btn = transform.Find("root/LookVedio");
        pj_btn = transform.Find("root/pjBtn");
        root = transform.Find("root");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        close_btn1 = transform.Find("root/close");
        TitleText = transform.Find("root/biaoti").GetComponent<Text>();
        contentText = transform.Find("root/neirong1").GetComponent<Text>();
        contentText1 = transform.Find("root/neirong2").GetComponent<Text>();
        contentText2 = transform.Find("root/neirong3").GetComponent<Text>();

        EventInterface.AddOnEvent(vedio_btn.gameObject, this.gameObject, "onClick", "ButtononClick");
        EventInterface.AddOnEvent(pj_btn.gameObject, this.gameObject, "onClick", "ButtononClick");
        EventInterface.AddOnEvent(close_btn1.gameObject, this.gameObject, "onClick", "onClick");

        TitleText.text = otherInfo.getInfo(1);
        contentText.text = otherInfo.getInfo(2);
        contentText1.text = otherInfo.getInfo(3);
        contentText2.text = otherInfo.getInfo(4);
        vedio_btn.Find("Text").GetComponent<Text>().text = otherInfo.getInfo(5);
        pj_btn.Find("Text").GetComponent<Text>().text = otherInfo.getInfo(6);

        // The flags persist across sessions, so after one use the button stays disabled on every
        // later opening. A missing key reads as 0 and leaves the button enabled.
        if (PlayerPrefs.GetInt("lookVedio", 0) == 1)
        {
            vedio_btn.GetComponent<Button>().interactable = false;
        }

        if (PlayerPrefs.GetInt("hasPJ", 0) == 1)
        {
            pj_btn.GetComponent<Button>().interactable = false;
        }
    }

    public void onClick(GameObject go)
    {
        Transform tr = go.transform;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == vedio_btn)
        {
            // The video button only records the flag here; this class starts no video.
            PlayerPrefs.SetInt("lookVedio", 1);
        } 
        else if (tr == pj_btn)
        {
            // GameManager opens the rating before the flag is stored.
            GameManager.GetInstance().goToPJ();
            PlayerPrefs.SetInt("hasPJ", 1);
        }
        root.DOScale(new Vector3(0, 0, 0), 0.4f).SetEase(Ease.InBack).OnKill(delegate()
            {
                Destroy(this.gameObject);
            });
    }
    void Update()
    {
        
    } 
}
