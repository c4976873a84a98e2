/*
 * Shows a five-page text panel. Awake pops the root in with a 0.4-second OutBack scale, wires the
 * previous, next and close buttons to onClick, and fills the title and page 1. Each click moves
 * nowPage, shows or hides the arrows at the ends, and reloads the content text. Closing shrinks
 * the root and destroys the panel when that tween is killed.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class JSPanel : MonoBehaviour
{

    private Transform Last_btn;
    private Transform Next_btn;
    private Transform close_btn1;
    private Transform root;

    private Text TitleText;
    private Text contentText;

    private string appl;

    /// <summary>
    /// Pages run from 1 to pageCount. Only the arrow buttons change nowPage, and the arrow hidden
    /// at each end keeps it inside that range.
    /// </summary>
    private int pageCount = 5;
    private int nowPage = 1;

    void Awake()
    {
        Last_btn = transform.Find("root/last");
        Next_btn = transform.Find("root/next");
        root = transform.Find("root");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        close_btn1 = transform.Find("root/close");
        TitleText = transform.Find("root/biaoti").GetComponent<Text>();
        contentText = transform.Find("root/neirong").GetComponent<Text>();

        EventInterface.AddOnEvent(Last_btn.gameObject, this.gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(Next_btn.gameObject, this.gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(close_btn1.gameObject, this.gameObject, "onClick", "onClick");

        TitleText.text = otherInfo.getInfo(11);
        // Page text is read at nowPage + 5, so pages 1 to 5 use info entries 6 to 10; page 1 shows
        // entry 6.
        contentText.text = otherInfo.getInfo(nowPage + 5);
        Last_btn.gameObject.SetActive(false);
    }

    public void onClick(GameObject go)
    {
        Transform tr = go.transform;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == Last_btn)
        {
            nowPage--;
        } 
        else if (tr == Next_btn)
        {
            nowPage++;
        }else if(tr == close_btn1)
        {
            root.DOScale(new Vector3(0, 0, 0), 0.4f).SetEase(Ease.InBack).OnKill(delegate()
                {
                    Destroy(this.gameObject);
                });
        }

        if (nowPage == 1)
        {
            Last_btn.gameObject.SetActive(false);
            Next_btn.gameObject.SetActive(true);
        } else if (nowPage == pageCount)
        {
            Next_btn.gameObject.SetActive(false);
            Last_btn.gameObject.SetActive(true);
        } else 
        {
            Next_btn.gameObject.SetActive(true);
            Last_btn.gameObject.SetActive(true);
        }
        contentText.text = otherInfo.getInfo(nowPage + 5);
    }

    void Update()
    {
        
    }
}
