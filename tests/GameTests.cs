/*
 * Drives the game through one Play session per test and checks the coin economy, store purchases,
 * level loading and saved progress, the waiting overlay, the no-network panel and ad timing. Each
 * test loads a level with play.Level, presses UI objects by hierarchy path with play.Click, and
 * advances simulated time with Host.Frame or Host.Run. It then asserts on shown objects,
 * PlayerPrefs keys, GameManager state and the lines captured in play.log. Store.payNext and the
 * Application and Advertisement fields are set or read directly to choose purchase results,
 * platform and reachability, and to observe ads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

// Coins and hints, purchases, level progress, the waiting overlay, the no-network panel and the
// ads.
public class GameTests
{
    /// <summary>
    /// Coin label of the HUD settings bar; its text is X followed by the count, so 7 coins read X7
    /// and 2 coins read X2.
    /// </summary>
    const string Gold = "Canvas_ui/Root/uiPanel/mask/root/Button_Gold/Text";

    /// <summary>
    /// A fresh session holds 3 coins, fewer than a hint's 5, so pressing help on level 2 opens the
    /// store instead of the help panel. Both store buttons answer unpaid after one frame, leave no
    /// waiting overlay and unlock nothing.
    /// </summary>
    [Fact]
    public void AHintCostsFiveCoinsOnceAndShortCoinsOpenTheStoreWhichAnswersUnpaid()
    {
        using (Play play = new Play())
        {
            const string Store = "Canvas_ui/Root/storePanel";
            play.Level(2);
            play.Click("Canvas_ui/Root/uiPanel/Button_help");
            Assert.True(Play.Shown(Store));
            Assert.False(Play.Shown("Canvas_ui/Root/helpPanel"));
            Assert.Equal("Buy this level's hint", Play.TextOf(Store + "/root/help/Text"));
            play.Click(Store + "/root/help");
            play.Click(Store + "/root/allHelp");
            Host.Frame();
            // Only lines starting with [store] are compared, in order. The single-hint product id
            // ends with the current level number (tips2 on level 2), while the all-levels product
            // has no number.
            Assert.Equal(new[] { "[store] cube1_sample_tips2: not paid", "[store] cube1_sample_alltips: not paid" }, play.log.Where(l => l.StartsWith("[store]")));
            Assert.Null(GameManager.waitingPanel);
            Assert.False(Play.Shown("Canvas_ui/Root/helpPanel") || GameManager.GetInstance().GetAllTip_allGame());
            play.Click(Store + "/root/close");
            // Closing is checked only after 0.5 s of simulated time, and the help panel close
            // further down waits the same way.
            Host.Run(0.5f);
            Assert.False(Play.Shown(Store));

            // setGoldCount adds to the count rather than replacing it: 3 + 4 = 7, shown as X7.
            // Help then opens and the label drops to X2, a cost of 5.
            GameManager.GetInstance().setGoldCount(4);
            Assert.Equal("X7", Play.TextOf(Gold));
            play.Click("Canvas_ui/Root/uiPanel/Button_help");
            Assert.True(Play.Shown("Canvas_ui/Root/helpPanel"));
            Assert.Equal("X2", Play.TextOf(Gold));

            play.Click("Canvas_ui/Root/helpPanel/root/close");
            // Reopening help on the same level shows the panel again with the count still at 2, so
            // the 5 coins are taken only the first time.
            Host.Run(0.5f);
            play.Click("Canvas_ui/Root/uiPanel/Button_help");
            Assert.True(Play.Shown("Canvas_ui/Root/helpPanel"));
            Assert.Equal(2, GameManager.GetInstance().getGoldCount());
        }
    }

    /// <summary>
    /// Level 1 with step 2 stored: setGoldCount(2) brings the count to 3 + 2 = 5, and help opens
    /// without taking any of it.
    /// </summary>
    [Fact]
    public void OnLevelOneHelpIsFreeAndWithTheHelpOpenTheOfferComesBeforeCoins()
    {
        using (Play play = new Play())
        {
            play.Level(1);
            GameManager.SetLevel1Step(2);
            GameManager.GetInstance().setGoldCount(2);
            play.Click("Canvas_ui/Root/uiPanel/Button_help");
            Assert.True(Play.Shown("Canvas_ui/Root/helpPanel"));
            Assert.Equal(5, GameManager.GetInstance().getGoldCount());

            // With the help open the offer comes, and it takes the help's place; once that closes,
            // help is free again.
            play.Click("Canvas_ui/Root/uiPanel/Button_help");
            // After LookVedio is used, two more help presses leave that button not interactable.
            // pjBtn then closes the offer panel within 0.5 s, still with 5 coins.
            play.Click("Canvas_ui/Root/LookVedioPanel/root/LookVedio");
            Host.Run(0.5f);
            play.Click("Canvas_ui/Root/uiPanel/Button_help");
            play.Click("Canvas_ui/Root/uiPanel/Button_help");
            Assert.False(Play.Find("Canvas_ui/Root/LookVedioPanel/root/LookVedio").GetComponent<UnityEngine.UI.Button>().interactable);
            play.Click("Canvas_ui/Root/LookVedioPanel/root/pjBtn");
            Host.Run(0.5f);
            Assert.False(Play.Shown("Canvas_ui/Root/LookVedioPanel"));
            Assert.Equal(5, GameManager.GetInstance().getGoldCount());

            // With the offer panel gone, two help presses take the count from 5 to 0 and store 1
            // under the Tips1_9 key.
            play.Click("Canvas_ui/Root/uiPanel/Button_help");
            play.Click("Canvas_ui/Root/uiPanel/Button_help");
            Assert.Equal(0, GameManager.GetInstance().getGoldCount());
            Assert.Equal(1, PlayerPrefs.GetInt("Tips1_9"));
        }
    }

    /// <summary>
    /// On level 4 with 3 coins, reqHelp11 shows the waiting overlay at once. After one frame the
    /// store has answered unpaid for the tips4 product, the overlay is gone and no help panel is
    /// shown.
    /// </summary>
    [Fact]
    public void AHintBoughtWithoutCoinsGoesToTheStoreWhichAnswersUnpaid()
    {
        using (Play play = new Play())
        {
            play.Level(4);
            GameManager.GetInstance().reqHelp11();
            Assert.NotNull(GameManager.waitingPanel);
            Host.Frame();
            Assert.Null(GameManager.waitingPanel);
            Assert.False(Play.Shown("Canvas_ui/Root/helpPanel"));
            Assert.Contains("[store] cube1_sample_tips4: not paid", play.log);
        }
    }

    /// <summary>
    /// Store.payNext is set to true before each purchase so that the store answers paid. A paid
    /// hint opens the help panel within 0.2 s and leaves the 3 coins untouched. The all-levels hint
    /// sets GetAllTip_allGame after a frame.
    /// </summary>
    [Fact]
    public void PaidPurchasesGiveWhatWasBought()
    {
        using (Play play = new Play())
        {
            play.Level(3);
            Store.payNext = true;
            GameManager.GetInstance().buyHelp();
            Host.Run(0.2f);
            Assert.True(Play.Shown("Canvas_ui/Root/helpPanel"));
            Assert.Equal(3, GameManager.GetInstance().getGoldCount());

            Store.payNext = true;
            GameManager.GetInstance().buyAllHelp();
            Host.Frame();
            Assert.True(GameManager.GetInstance().GetAllTip_allGame());

            // The banner is already showing because a level was loaded with ads still on. The paid
            // remove-ads press hides it at once and stores 1 under the ads key.
            Assert.True(Advertisement.Banner.showing);
            Store.payNext = true;
            play.Click("Canvas_ui/Root/uiPanel/mask/root/Button_removeAD");
            Assert.False(Advertisement.Banner.showing);
            Assert.Equal(1, PlayerPrefs.GetInt("ads"));

            // A paid coin purchase shows the waiting overlay only until the next frame.
            Store.payNext = true;
            GameManager.GetInstance().BuyProduct("cube1_sample_gold");
            Assert.NotNull(GameManager.waitingPanel);
            Host.Frame();
            Assert.Null(GameManager.waitingPanel);
        }
    }

    /// <summary>
    /// Pressing start switches to the loading scene first. One frame later gameSceneManager exists
    /// and level 1 is current.
    /// </summary>
    [Fact]
    public void LevelsLoadThroughTheLoadingSceneAndProgressMovesOneLevelAtATime()
    {
        using (Play play = new Play())
        {
            play.Click("Canvas_ui/Root/homePanel/start");
            Assert.Equal("loading", UnityEngine.SceneManagement.SceneManager.activeSceneName);
            Host.Frame();
            Assert.NotNull(gameSceneManager.instance);
            Assert.Equal(1, GameManager.cur_level);

            // clear stores 1 under curPassLevel on level 1, and again after passLevel(3) has made
            // level 3 current, so the stored value does not jump to 3.
            GameManager.GetInstance().clear();
            Assert.Equal(1, PlayerPrefs.GetInt("curPassLevel"));
            GameManager.passLevel(3);
            Host.Run(0.2f);
            Assert.Equal(3, GameManager.GetInstance().GetCurLevel());
            GameManager.GetInstance().clear();
            Assert.Equal(1, PlayerPrefs.GetInt("curPassLevel"));

            // UnlockLevel and SetPassLevel mark only level 3: its state reads 1 and its pass flag
            // is true, while level 4 stays unpassed. Loading level 9 then reports GetIsPassOver as
            // 1.
            GameManager.UnlockLevel(3);
            GameManager.SetPassLevel(3);
            Assert.True(GameManager.GetLevelState(3) == 1 && GameManager.GetPassLevel(3) && !GameManager.GetPassLevel(4));
            GameManager.GetInstance().loadLevel(9);
            Assert.Equal(1, GameManager.GetInstance().GetIsPassOver());
        }
    }

    /// <summary>
    /// On the home screen, showWaiting(2) parents the overlay to Canvas_scene and removes it by
    /// itself between 1.5 s and 2.1 s.
    /// </summary>
    [Fact]
    public void TheWaitingOverlayClosesByItselfAfterItsSeconds()
    {
        using (Play play = new Play())
        {
            GameManager.GetInstance().showWaiting(2);
            Assert.Equal("Canvas_scene", GameManager.waitingPanel.transform.parent.name);
            Host.Run(1.5f);
            Assert.NotNull(GameManager.waitingPanel);
            Host.Run(0.6f);
            Assert.Null(GameManager.waitingPanel);

            // Inside a level the overlay goes under Root instead. The one from showWaiting(0) is
            // removed here by closeWaiting.
            play.Level(2);
            GameManager.GetInstance().showWaiting(0);
            Assert.Equal("Root", GameManager.waitingPanel.transform.parent.name);
            GameManager.GetInstance().closeWaiting();
            Assert.Null(GameManager.waitingPanel);

            // With Application.platform set to OSXEditor, showWaiting creates no overlay at all.
            Application.platform = RuntimePlatform.OSXEditor;
            GameManager.GetInstance().showWaiting(5);
            Assert.Null(GameManager.waitingPanel);
        }
    }

    [Fact]
    public void TheNoNetworkPanelComesAfterTwoSecondsWithoutANetwork()
    {
        using (Play play = new Play())
        {
            // With internetReachability at NotReachable, the panel is still hidden at 1.8 s and is
            // shown by 2.2 s.
            Application.internetReachability = NetworkReachability.NotReachable;
            Host.Run(1.8f);
            Assert.False(Play.Shown("Canvas_ui/Root/NoNetPanel"));
            Host.Run(0.4f);
            Assert.True(Play.Shown("Canvas_ui/Root/NoNetPanel"));

            // The loading scene lasts a frame; going through it again and again meets the next check.
            int frames = 0;
            // Each pass loads level 2 and runs one frame. The loop stops when the panel shows or
            // after 31 passes, and the asserts then need the loading scene to be active with the
            // panel up.
            do
            {
                GameManager.GetInstance().loadLevel(2);
                Host.Frame();
            } while (!Play.Shown("Canvas_ui/Root/NoNetPanel") && ++frames < 31);
            Assert.Equal("loading", UnityEngine.SceneManagement.SceneManager.activeSceneName);
            Assert.True(Play.Shown("Canvas_ui/Root/NoNetPanel"));
        }
    }

    [Fact]
    public void ALevelShowsTheBannerAndAnInterstitialEvery240SecondsUntilAdsAreRemoved()
    {
        using (Play play = new Play())
        {
            // The home screen shows no banner; loading a level turns it on.
            Assert.False(Advertisement.Banner.showing);
            play.Level(2);
            Assert.True(Advertisement.Banner.showing);
            // One interstitial, recorded as video, appears after 241 s in the level but not at 239
            // s.
            Host.Run(239);
            Assert.Empty(Advertisement.shown);
            Host.Run(2);
            Assert.Equal(new[] { "video" }, Advertisement.shown);

            // RestoreAds hides the banner at once. No further interstitial is recorded over
            // another 240 s, and the next level loads without the banner.
            GameManager.GetInstance().RestoreAds();
            Assert.False(Advertisement.Banner.showing);
            Host.Run(240);
            Assert.Single(Advertisement.shown);
            play.Level(3);
            Assert.False(Advertisement.Banner.showing);
        }
    }
}
