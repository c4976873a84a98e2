/*
 * Runs a reward panel that gives gold for rating the game or for watching a rewarded video ad.
 * Start wires the buttons to Click, shows the gold count and resets the watch counter when its
 * window has passed. It also applies a 30-minute cooldown to the download-video button and starts
 * initAD, which waits for the ads service before enabling the video buttons. Click shows an ad and
 * sets btn2Click; HandleShowResult then pays 4 or 2 gold through addGoldByLook and closes the
 * panel. Times are whole seconds since 1970, kept as strings in PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Timers;

public class adShowPanel : MonoBehaviour
{
    public static adShowPanel instance = null;

    public Text myGold;

    public Transform gotuPJ;
    public Transform lookVedio;
    public Transform lookVedioByDownload;

    public Transform mask;
    public Transform close;
    public Text tx;
    public Text freeGoldText;
    public Text netWorkIsBad;

    public Text  lookVedioText;
    public Text lookVedioByDownloadText;

    public Text tiptext;

    public Text pjText;

    private bool timeOver3 = false;

    /// <summary>
    /// Chooses the reward when a finished ad is reported: true after the download-video button (4
    /// gold), false after the plain video button (2 gold).
    /// </summary>
    private bool btn2Click = false;

    void Start()
    {
        instance = this;
        transform.Find("root").DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        tx = transform.Find("root/info").gameObject.GetComponent<Text>();
        tiptext.text = langChange.GetEachTipsText();
        EventInterface.AddOnEvent(gotuPJ.gameObject, this.gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(lookVedio.gameObject, this.gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(close.gameObject, this.gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(lookVedioByDownload.gameObject, this.gameObject, "Click", "onClick");
        myGold.text = "X" + GameManager.GetInstance().getGoldCount();
        initPJFreeGold();

        // A missing start time reads as "0", so the difference is the whole seconds count and the
        // counter resets on the first opening.
        string hestory = PlayerPrefs.GetString("timeC", "0");
        int time = int.Parse(getTimeC()) - int.Parse(hestory);
        // The window is a day: one started at 100000 is reset at any open after 186400.
        if (time > 86400)
        {
            PlayerPrefs.SetInt("LookCount", 0);
        }

        lookVedioText.text = VideoText1();
        lookVedioByDownloadText.text = VideoText2();
        StartCoroutine(initAD());

        // With no stored time, the default "0" makes the difference huge, so the button is not
        // disabled here.
        string downTime = getDownlodTime();
        int time_downTime = int.Parse(getTimeC()) - int.Parse(downTime);
        print(time_downTime);
        // The bonus button stays disabled for 1800 seconds (30 minutes) after the time stored by
        // setDownlodTime. initAD turns it back on once ads are ready and the cooldown has passed.
        if (time_downTime < 1800)
        {
            lookVedioByDownload.GetComponent<Button>().interactable = false;
        }
    }

    IEnumerator initAD()
    {
        // Initialize is called only where the platform supports ads. The running platform picks
        // the Android or iOS game id, and test mode is off.
        if (Advertisement.isSupported)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                Advertisement.Initialize ("YOUR_ANDROID_GAME_ID", false);
            }
            else {
                Advertisement.Initialize ("YOUR_IOS_GAME_ID", false);
            }
        }

        // Polls every 0.5 seconds, showing the not-ready text, until the service is initialized
        // and reports a placement ready. If that never happens, the buttons stay as they were and
        // the loop runs until the panel is destroyed.
        while (!Advertisement.isInitialized || !Advertisement.IsReady())
        {
            netWorkIsBad.text = ADNotReady();
            yield return new WaitForSeconds(0.5f);
        }
        lookVedio.GetComponent<Button>().interactable = true;
        // Unlike the plain video button, this one is enabled only once 1800 seconds have passed
        // since the stored click time.
        lookVedioByDownload.GetComponent<Button>().interactable = int.Parse(getTimeC()) - int.Parse(getDownlodTime()) >= 1800;
        transform.Find("root/netWorkIsBad").gameObject.SetActive(false);

        // When the home panel is not open, the download-video offer is hidden and the rating
        // button drops at once to local y -20 with its gold icon hidden.
        lookVedioByDownload.gameObject.SetActive(homePanel.isOpen);
        if (!homePanel.isOpen)
        {
            gotuPJ.DOLocalMoveY(-20, 0);
            gotuPJ.Find("gold").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the current time as a seconds count in string form, matching how timestamps are
    /// stored and later read back with int.Parse.
    /// </summary>
    string getTimeC()
    {
        DateTime nowTime = DateTime.Now;
        return ConvertDateTimeInt(nowTime).ToString();
    }

    /// <summary>
    /// Subtracts 1970-01-01, converted to local time, from the given time and truncates the total
    /// seconds to an int.
    /// </summary>
    int ConvertDateTimeInt(System.DateTime time)  
    {  
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        return  (int)(time - startTime).TotalSeconds;  
    }  

    void initPJFreeGold()
    {
        // When the home panel is not open, the rating button only gets the PJToGetCoins text and
        // the free-gold check is skipped.
        if (!homePanel.isOpen)
        {
            pjText.text = langChange.PJToGetCoins();
            return;
        }
            
        bool state = GameManager.GetPJState();
        if (state == false)
        {
            pjText.text =  langChange.GetFreeGoldPJText();
        }else
        {
            // Once GameManager reports the rating reward as taken, the rating button is hidden
            // instead of relabelled.
            transform.Find("root/Root/gotoPJ").gameObject.SetActive(false);
        }
    }

    void addGoldByPJ()
    {
        // The 5-gold rating reward is paid only from the home panel and only while GameManager's
        // rating state is false. Setting that state first makes later calls pay nothing.
        if (homePanel.isOpen)
        {
            bool state = GameManager.GetPJState();
            if (state == false)
            {
                GameManager.SetPJState();
                GameManager.GetInstance().setGoldCount(5);
            }
        }
    }
        
    void addGoldByLook(int numb)
    {
        int isLookCount = PlayerPrefs.GetInt("LookCount", 0);
        print("今天送的次数" + isLookCount);
        // The first reward of a window stores its start time, which Start compares against 86400.
        if (isLookCount == 0)
        {
            PlayerPrefs.SetString("timeC", getTimeC());
        }

        // At most 25 rewards per window: a count of 24 pays and becomes 25. The next finished ad,
        // at 25, pays nothing, disables the video button and shows the used-up text.
        if (isLookCount < 25)
        {
            isLookCount = isLookCount + 1;
            PlayerPrefs.SetInt("LookCount", isLookCount);
            GameManager.GetInstance().setGoldCount(numb);
        } else
        {
            lookVedio.GetComponent<Button>().interactable = false;
            tx.text =  TimesOut();
        }
    }

    void closePanel()
    {
        transform.Find("root").DOScale(new Vector3(0, 0, 0), 0.4f).SetEase(Ease.InBack).OnKill(delegate()
            {
                Destroy(this.gameObject);
            });
    }

    public void Click(GameObject go)
    {
        Transform tr = go.transform;
        if (tr == gotuPJ)
        {
            GameManager.GetInstance().goToPJ();
            addGoldByPJ();
            closePanel();
        } else if ((tr == mask) || (tr == close))
        {
            closePanel();
        } else if (tr == lookVedio)
        {
            // The interactable state is checked here, so a greyed-out button shows no ad.
            if (lookVedio.GetComponent<Button>().interactable == true)
            {
                ShowRewardedAd();
            }
            // HandleShowResult reads this flag when the ad result arrives, so here it selects the
            // 2-gold reward.
            btn2Click = false;
        } 
        else if (tr == lookVedioByDownload)
        {
            if (lookVedioByDownload.GetComponent<Button>().interactable == true)
            {
                ShowRewardedAd();
            }
            btn2Click = true;

            // The cooldown starts on the first click and restarts only once 1800 seconds have
            // passed. With a stored 5000, a click at 6000 keeps that time and a click at 6800
            // stores the new one.
            if (getDownlodTime() == "0")//第一次点击
            {
                setDownlodTime();
            }
            else//非第一次点击
            {
                string downTime = getDownlodTime();
                int time_downTime = int.Parse(getTimeC()) - int.Parse(downTime);
                if (time_downTime >= 1800)
                {
                    setDownlodTime();
                }
            }
        }
    }

    private string getDownlodTime()
    {
        return PlayerPrefs.GetString("timeDownlod", "0");
    }

    private void setDownlodTime()
    {
        PlayerPrefs.SetString("timeDownlod", getTimeC());
    }

    public void ShowRewardedAd()
    {
        // Nothing is shown, and no gold paid, unless the rewardedVideo placement is ready.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions {resultCallback = HandleShowResult};
            Advertisement.Show("rewardedVideo", options);
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Only a finished ad pays and closes the panel; a skipped or failed one leaves it open
            // without gold.
            case ShowResult.Finished:
                {
                    if (btn2Click)
                    {
                        addGoldByLook(4);
                    }else
                    {
                        addGoldByLook(2);
                    }

                    closePanel();
                    Debug.Log ("The ad was successfully shown.");
                }
                break;
            case ShowResult.Skipped:
                Debug.Log ("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError ("The ad failed to be shown.");
                break;
        }
    }

    void Update()
    {
        // This countdown runs only while timeOver3 is true. When the wait ends it clears the text
        // and enables both video buttons.
        if (timeOver3)
        {
            // "timeC1" is read here, and a 600-second (10-minute) wait is measured from it.
            int secondsLeft = int.Parse(PlayerPrefs.GetString("timeC1", "0")) + 600 - int.Parse(getTimeC());
            if (Application.systemLanguage == SystemLanguage.Chinese )
            {
                // secondsLeft / 60 is integer division, so the value is already rounded down
                // before Math.Ceiling. For example, 119 seconds shows as 1.
                tx.text = Math.Ceiling((float)(secondsLeft / 60)) +"分钟后才能观看视频";
            }else
            {
                tx.text = " You can watch the video after "+Math.Ceiling((float)(secondsLeft / 60)) +" minute";
            }
            if (secondsLeft <= 0)
            {
                timeOver3 = false;
                tx.text = string.Empty;
                lookVedio.GetComponent<Button>().interactable = true;
                lookVedioByDownload.GetComponent<Button>().interactable = true;
            }
              
        }
    }


    public string ADNotReady()
    {
        // Simplified and traditional Chinese, German, Korean, French and Japanese get their own
        // text; every other language gets English.
        if(Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            return "广告尚未准备好，请稍等片刻，然后再试一次";
        }else if(Application.systemLanguage == SystemLanguage.ChineseTraditional) {
            return "廣告尚未準備好，請稍等片刻，然後再試一次";
        } else if(Application.systemLanguage == SystemLanguage.German) {
            return "Werbung ist nicht fertig, bitte versuche es erneut";
        }else if(Application.systemLanguage == SystemLanguage.Korean) {
            return "광고 준비가되지 않았습니다. 다시 시도하십시오.";
        }else if(Application.systemLanguage == SystemLanguage.French) {
            return "La publicité n'est pas prête, réessayez";
        }else if(Application.systemLanguage == SystemLanguage.Japanese) {
            return "広告が準備されていません。もう一度お試しください";
        }
        return "Advertisement is not ready,please wait for a while and then try again.";

    }

    public string TimesOut()
    {
        // Here only SystemLanguage.Chinese selects the simplified text; ChineseSimplified falls
        // through to English.
        if(Application.systemLanguage == SystemLanguage.Chinese)
        {
            return "观看视频广告的次数已经用完了。";
        }else if(Application.systemLanguage == SystemLanguage.ChineseTraditional) {
            return "觀看視頻廣告的次數已經用完了。";
        } else if(Application.systemLanguage == SystemLanguage.German) {
            return "Die Anzahl der Beobachtungsvideos AD wurde ausgelaufen.";
        }else if(Application.systemLanguage == SystemLanguage.Korean) {
            return "동영상 시청 횟수가 다되었습니다.";
        }else if(Application.systemLanguage == SystemLanguage.French) {
            return "Le nombre de fois de regarder la vidéo AD a été épuisé.";
        }else if(Application.systemLanguage == SystemLanguage.Japanese) {
            return "ビデオADの視聴回数がなくなった。";
        }
        return "The number of times of watching video AD has been run out.";
    }

    public string VideoText1()
    {
        if(Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            return "观看视频";
        }
        return "Watch Video";
    }

    public string VideoText2()
    {
        if(Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            return "观看视频并下载";
        }
        return "Watch the video and download";
    }
}
