/*
 * Plays a conversation fetched from talkInfos, where each entry is split at '|' into a speaker
 * code and a line. The speaker's portrait slides in, the line is typed out, and the next button
 * appears. showTalk fades in the talk box, and the end of that fade starts the first line. Next
 * advances talkIndex, and past the last entry, or at once on pass, both portraits slide away, the
 * box fades out, and close runs the stored callback before destroying the panel.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using DG.Tweening.Core;
using System;

using UnityEngine.UI;

public class readMessagePanel : MonoBehaviour
{

    Transform return_btn;
    Transform avatar;
    Transform other;
    Transform talk;
    Transform nextBtn;
    Transform passBtn;

    Transform pbjRoot;

    Image talkImage;
    Text talkText;
    Text nextText;
    Text passText;
    Text pbaiText;

    public static readMessagePanel instance;

    public delegate void talkOverCallback();

    int talkIndex;
    ArrayList talkList;

    /// <summary>
    /// These flags record which side is on screen, so a speaker who keeps talking is not slid in
    /// again.
    /// </summary>
    bool isAvatarTalk;
    bool isOtherTalk;

    talkOverCallback callB;

    public float speed ;

    // Use this for initialization
    void Awake()
    {
        init();

    }

    bool isinit = false;
    /// <summary>
    /// init runs from Awake and again from showTalk, and the flag keeps the lookups and button
    /// hooks from being set up twice.
    /// </summary>
    void init()
    {
        if (isinit)
        {
            return;
        }
        isinit = true;

        instance = this;

        return_btn = transform.Find("return");
        avatar = transform.Find("avatar");
        other = transform.Find("other");

        talk = transform.Find("info");
        pbjRoot = transform.Find("pbj");

        talkImage = transform.Find("info").gameObject.GetComponent<Image>();

        nextBtn = transform.Find("next");
        talkText = transform.Find("info/Text").gameObject.GetComponent<Text>();
        nextText = nextBtn.Find("Text").gameObject.GetComponent<Text>();

        passBtn = transform.Find("pass");
        passText = passBtn.Find("Text").gameObject.GetComponent<Text>();

        pbaiText = transform.Find("pbj").gameObject.GetComponent<Text>();
        // The "pbj" text is hint 7 from otherInfo, which is empty if that table is not loaded yet.
        pbaiText.text = otherInfo.getInfo(7);

        EventInterface.AddOnEvent(return_btn.gameObject, this.gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(nextBtn.gameObject, this.gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(passBtn.gameObject, this.gameObject, "Click", "onClick");

    }

    /// <summary>
    /// Typing starts at the entry saved in talkIndex, which begins at 0 for a new panel.
    /// </summary>
    public void showTalk(int talkID, talkOverCallback CB = null)
    {
        callB = CB;
        init();
        talkList = talkInfos.getTalkList(talkID);
        showTextNext1();
        showAvatar(); 
    }

    void showTextNext()
    {

        // Alternates ">>>" with empty every 0.5 seconds by chaining the two tweens through
        // OnComplete, so the chain ends when the panel's destruction kills the running tween.
        nextText.DOText(string.Empty, 0.5f).OnComplete(showTextNext1);
        
    }

    void showTextNext1()
    {
        nextText.DOText(">>>", 0.5f).OnComplete(showTextNext);
    }

    void changeImage(Transform tr,string index)
    {
        // Parsing normalises the code, so "05" loads "avatar/avatar_5", and a non-numeric code
        // throws.
        index = int.Parse(index) + string .Empty;
        var sp = Resources.Load("avatar/avatar_" + index, typeof(Sprite)) as Sprite;
        if (sp == null)
        {
            print("没有找到资源");
            return;
        }
        tr.GetComponent<Image>().sprite = sp;
    }

    void showAvatar()
    {
        talk.gameObject.SetActive(true);
        // The first line starts only after the box has faded in, because OnKill fires when the
        // completed tween is killed.
        talkImage.DOColor(new Color(1f,1f,1f,1f), 0.5f).SetEase(Ease.Linear).OnKill(showTalkText);
    }



    void showTalkText()
    {
        string talk = (string)talkList[talkIndex];
        string[] arr = talk.Split('|');


        // Code 0 shows the avatar at x -430 and sends the other portrait off to 1000. Code 3 sends
        // both off and leaves pbj as it is. Any other code loads that number's portrait into other
        // and slides it to 396.
        if (int.Parse(arr[0]) == 0)
        {
            pbjRoot.gameObject.SetActive(false);
            if (!isAvatarTalk)
            {
                avatar.DOLocalMoveX(-430, 0.5f);
            }
            
            if (isOtherTalk)
            {
                other.DOLocalMoveX(1000, 0.5f);
            }

            isAvatarTalk = true;
            isOtherTalk = false;
        }else if(int.Parse(arr[0]) == 3)
        {
            avatar.DOLocalMoveX(-1000, 0.5f);
            other.DOLocalMoveX(1000, 0.5f);
            isAvatarTalk = false;
            isOtherTalk = false;
        }
        else
        {
            pbjRoot.gameObject.SetActive(false);
            changeImage(other, arr[0]);
            if (!isOtherTalk)
            {
                other.DOLocalMoveX(396, 0.5f);
            }

            if (isAvatarTalk)
            {
                avatar.DOLocalMoveX(-1000, 0.5f);
            }

            isAvatarTalk = false;
            isOtherTalk = true;
        }


        int length = arr[1].Length;
        // Typing time scales with length, so 20 characters at speed 0.05 take one second.
        float time = length * speed ;
        talkText.text = string.Empty;


        // The callback is OnComplete, not OnKill, so the next button appears only once the line is
        // fully typed.
        talkText.DOText(arr[1], time).OnComplete(showNextButton);


    }

    void showNextButton()
    {

        nextBtn.gameObject.SetActive(true);

    }

    // Update is called once per frame
    void Update()
    {


    }

    public void Click(GameObject go)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        var tr = go.transform;
        if (tr == return_btn)
        {
            PanelManager.GetInstance().lastPanel(false);
        }
        else if (tr == nextBtn)
        {
            nextBtn.gameObject.SetActive(false);
            talkIndex++;
            talkText.text = string.Empty;
            // With three entries, the third Next raises talkIndex to 3, which equals Count, so the
            // conversation ends instead of reading past the list.
            if (talkIndex == talkList.Count)
            {
                avatar.DOLocalMoveX(-1000, 0.5f);
                other.DOLocalMoveX(1000, 0.5f);
                talkImage.DOColor(new Color(1f, 1f, 1f, 0f), 0.3f).SetEase(Ease.Linear).OnKill(close);
                return;
            }


            showTalkText();
        }
        else if (tr == passBtn)
        {
            // Pass ends the conversation from any line with the same slide and fade used at the
            // end of the list.
            passBtn.gameObject.SetActive(false);
            avatar.DOLocalMoveX(-1000, 0.5f);
            other.DOLocalMoveX(1000, 0.5f);
            talkImage.DOColor(new Color(1f, 1f, 1f, 0f), 0.3f).SetEase(Ease.Linear).OnKill(close);

        }

    }

    public void close()
    {
        if (callB!=null)
        {
            // The callback runs before destruction, while the panel still exists.
            callB();
        }
        GameObject.DestroyObject(this.gameObject);
    }
}
