/*
 * Checks the dialogue panel, the tip panel, the message box and the two coin offer panels through
 * GameManager calls and UI presses in a Play session. A dialogue is opened with showTalk and an
 * end callback, then driven by simulated time and its next, pass and return buttons. Coin counts
 * are read with getGoldCount, starting from 3 in a fresh session. The watch limit is set through
 * the LookCount and timeC PlayerPrefs keys.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The dialogue, the tip panel, the message box and the free coins panel.
public class PanelTests
{
    const string Talk = "Canvas_scene/PanelRoot/talkPanel";

    /// <summary>
    /// Talk 2 types its first line: after 1.5 s only part of it shows and next is hidden, and by
    /// 3.5 s the full line is there.
    /// </summary>
    [Fact]
    public void ADialogueTypesEachLineThenTheNextButtonGoesOnAndTheEndCallsBack()
    {
        using (Play play = new Play())
        {
            play.Level(2);
            bool called = false;
            GameManager.GetInstance().showTalk(2, () => called = true);
            Host.Run(1.5f);
            string typed = Play.TextOf(Talk + "/info/Text");
            Assert.True(typed.Length > 0 && typed.Length < 48, typed);
            Assert.False(Play.Shown(Talk + "/next"));
            Host.Run(2);
            Assert.Equal("The door opened... but this is not the way out.", Play.TextOf(Talk + "/info/Text"));

            // next moves to the second line, with avatar_1 on the other image, without calling
            // back. next on the last line calls the callback and hides the panel within 0.5 s.
            play.Click(Talk + "/next");
            Host.Run(3.5f);
            Assert.Equal("Without your discharge papers you are going nowhere.", Play.TextOf(Talk + "/info/Text"));
            Assert.Equal("avatar_1", Play.Find(Talk + "/other").GetComponent<Image>().sprite.name);
            Assert.False(called);

            play.Click(Talk + "/next");
            Host.Run(0.5f);
            Assert.True(called);
            Assert.False(Play.Shown(Talk));
        }
    }

    /// <summary>
    /// return brings the level view back while the dialogue stays open.
    /// </summary>
    [Fact]
    public void ReturnLeavesTheLevelViewPassEndsTheDialogueAndANewOneReplacesTheOpenOne()
    {
        using (Play play = new Play())
        {
            play.Level(2, "plain/scene1");
            int ended = 0;
            GameManager.GetInstance().showTalk(3, () => ended++);
            play.Click(Talk + "/return");
            Assert.True(Play.Shown("Canvas_scene/PanelRoot/scene1") && Play.Shown(Talk));
            Host.Run(1);
            // Opening talk 4 over talk 3 ends talk 3 at once and calls its callback, so ended is
            // 1. pass then ends talk 4: 1 + 10 = 11.
            GameManager.GetInstance().showTalk(4, () => ended += 10);
            Assert.Equal(1, ended);
            Host.Frame();
            play.Click(Talk + "/pass");
            Host.Run(0.5f);
            Assert.Equal(11, ended);
            Assert.False(Play.Shown(Talk));

            // On WindowsPlayer, showTalk shows nothing and calls back at once: 11 + 1 = 12.
            Application.platform = RuntimePlatform.WindowsPlayer;
            GameManager.GetInstance().showTalk(5, () => ended++);
            Assert.Equal(12, ended);
            Assert.False(Play.Shown(Talk));
        }
    }

    /// <summary>
    /// showTip writes the text of tip 3 and a press on the panel hides it. Tip 12 then shows with
    /// its own text.
    /// </summary>
    [Fact]
    public void TheTipPanelShowsTheTipAndHidesOnAClick()
    {
        using (Play play = new Play())
        {
            play.Level(2);
            GameManager.GetInstance().showTip(3);
            Assert.Equal("and the hints of level 1 are free.", Play.TextOf("Canvas_ui/Root/tipPanel/root/Text"));
            play.Click("Canvas_ui/Root/tipPanel");
            Assert.False(Play.Shown("Canvas_ui/Root/tipPanel"));
            GameManager.GetInstance().showTip(12);
            Assert.Equal("More games", Play.TextOf("Canvas_ui/Root/tipPanel/root/Text"));
        }
    }

    /// <summary>
    /// A second showMessage while one is open is dropped. After a frame the box shows the first
    /// title and body with the fixed tip line, and ok hides it within 0.4 s.
    /// </summary>
    [Fact]
    public void AMessageShowsUntilOkAndItsShopButtonOpensTheWaitingOverlay()
    {
        using (Play play = new Play())
        {
            play.Level(2);
            GameManager.GetInstance().showMessage("Locked", "Find the key first.");
            GameManager.GetInstance().showMessage("Other", "Dropped while one is open.");
            Host.Frame();
            Assert.Equal("Locked", Play.TextOf("Canvas_ui/Root/messageBox/root/message1"));
            Assert.Equal("Find the key first.", Play.TextOf("Canvas_ui/Root/messageBox/root/message"));
            Assert.Equal("Coins buy hints", Play.TextOf("Canvas_ui/Root/messageBox/root/tip"));
            play.Click("Canvas_ui/Root/messageBox/root/ok");
            Host.Run(0.4f);
            Assert.False(Play.Shown("Canvas_ui/Root/messageBox"));

            // The gotoShop button shows the waiting overlay at once.
            GameManager.GetInstance().showMessage("Shop", "Coins");
            play.Click("Canvas_ui/Root/messageBox/root/gotoShop");
            Assert.NotNull(GameManager.waitingPanel);
        }
    }

    /// <summary>
    /// The coin offer panel that opens from the HUD inside a level.
    /// </summary>
    const string Coins = "Canvas_ui/Root/uiPanel/ADPanel";

    /// <summary>
    /// From 3 coins a video pays 2, giving 5, and closes the panel within 0.6 s.
    /// </summary>
    [Fact]
    public void InALevelAVideoPaysTwoCoinsUpToTwentyFiveAWindow()
    {
        using (Play play = new Play())
        {
            play.Level(2);
            play.Click("Canvas_ui/Root/uiPanel/mask/root/Button_Gold");
            Host.Frame();
            Assert.True(Play.Find(Coins + "/root/Root/lookVedio").GetComponent<Button>().interactable);
            Assert.False(Play.Shown(Coins + "/root/Root/lookVedioByDownload"));
            Assert.Equal("Rate the game", Play.TextOf(Coins + "/root/Root/gotoPJ/Text"));
            play.Click(Coins + "/root/Root/lookVedio");
            Host.Run(0.6f);
            Assert.Equal(5, GameManager.GetInstance().getGoldCount());
            Assert.False(Play.Shown(Coins));

            // With LookCount at 25, the video pays nothing, the info line reports the limit and
            // the button is disabled.
            PlayerPrefs.SetInt("LookCount", 25);
            play.Click("Canvas_ui/Root/uiPanel/mask/root/Button_Gold");
            Host.Frame();
            play.Click(Coins + "/root/Root/lookVedio");
            Host.Run(0.2f);
            Assert.Equal(5, GameManager.GetInstance().getGoldCount());
            Assert.Equal("The number of times of watching video AD has been run out.", Play.TextOf(Coins + "/root/info"));
            Assert.False(Play.Find(Coins + "/root/Root/lookVedio").GetComponent<Button>().interactable);

            // Setting timeC to "0" and opening the panel again resets LookCount to 0.
            PlayerPrefs.SetString("timeC", "0");
            play.Click("Canvas_ui/Root/uiPanel/mask/root/Button_Gold");
            Host.Frame();
            Assert.Equal(0, PlayerPrefs.GetInt("LookCount"));
        }
    }

    /// <summary>
    /// On the home screen the offer shows the download video. It pays 4 (3 + 4 = 7, shown as X7)
    /// and is disabled when the panel opens again.
    /// </summary>
    [Fact]
    public void AtHomeTheDownloadVideoPaysFourWithACooldownAndRatingPaysFiveOnce()
    {
        using (Play play = new Play())
        {
            const string Panel = "Canvas_ui/Root/ADPanel";
            play.Click("Canvas_ui/Root/homePanel/gold");
            Host.Frame();
            Assert.Equal("Rate the game and get 5 free coins", Play.TextOf(Panel + "/root/Root/gotoPJ/Text"));
            play.Click(Panel + "/root/Root/lookVedioByDownload");
            Host.Run(0.6f);
            Assert.Equal(7, GameManager.GetInstance().getGoldCount());
            Assert.Equal("X7", Play.TextOf("Canvas_ui/Root/homePanel/gold"));

            play.Click("Canvas_ui/Root/homePanel/gold");
            Host.Frame();
            Assert.False(Play.Find(Panel + "/root/Root/lookVedioByDownload").GetComponent<Button>().interactable);
            // Rating pays 5 (7 + 5 = 12) and opens a store URL. On the next open the rating button
            // is hidden, so it pays once.
            play.Click(Panel + "/root/Root/gotoPJ");
            Host.Run(0.5f);
            Assert.Equal(12, GameManager.GetInstance().getGoldCount());
            Assert.Contains("market://details?id=com.Company.sly1", Application.openedURLs);

            play.Click("Canvas_ui/Root/homePanel/gold");
            Host.Frame();
            Assert.False(Play.Shown(Panel + "/root/Root/gotoPJ"));
        }
    }
}
