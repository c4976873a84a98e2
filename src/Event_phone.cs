/*
 * Drives a phone screen: Start finds the return button and info text, wires the button's clicks to
 * Click, and fills the text by system language. Clicking return plays the common button sound and
 * asks PanelManager for the previous panel.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Event_phone : MonoBehaviour
{
    private Transform return_btn;
    private Text infoText;

    void Start()
    {
        return_btn = transform.Find("return");
        infoText = transform.Find("info").GetComponent<Text>();

        EventInterface.AddOnEvent(return_btn.gameObject, this.gameObject, "Click", "onClick");


        // All three Chinese system-language values share one text; Japanese gets its own, and any
        // other language falls back to English.
        if(Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified|| Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            infoText.text = "我需要电脑里的一个文件，通过电子邮件发给我，作为回报，我会告诉你开门密码";
        } else if(Application.systemLanguage == SystemLanguage.Japanese) {
            infoText.text = "私はパソコンの中の1つのファイル、電子メール送ってくれて、見返りとして、私はあなたに教えてドアのパスワード";
        } else {
            infoText.text = "I need a file on the computer and send it to me via email. In return, I'll tell you the password";
        }
    }

    public void Click(GameObject go)
    {
        print(go.name);
        Transform tr = go.transform;
        if (tr == return_btn)
        {
            audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
            PanelManager.GetInstance().lastPanel(true);
        }
    }
}
