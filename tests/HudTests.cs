/*
 * Checks the in-level HUD and the home screen through a Play session. It covers the sliding
 * settings bar and its buttons, the bag list and the box that takes items, item close-up views,
 * language-dependent texts, the more-games list and the help pager. Levels are loaded with
 * play.Level, optionally with a named view such as room/scene1. Items enter the bag through
 * gameSceneManager.getItem and are chosen with play.Select. Results are read back from shown
 * objects, play.BagItems, the saved inventory string and Application.openedURLs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// The HUD, the bag, the item close-ups, the texts and the home screen.
public class HudTests
{
    const string Hud = "Canvas_ui/Root/uiPanel";
    /// <summary>
    /// The view loaded by play.Level with room/scene1 or plain/scene1 appears under this path,
    /// named scene1.
    /// </summary>
    const string Room = "Canvas_scene/PanelRoot/scene1";

    /// <summary>
    /// For the first 9.5 s the bar stays open and the setting button is hidden. By 10.7 s the bar
    /// root sits at x = -550. Pressing the setting button brings it back to x = -43 within 0.6 s
    /// and hides that button again.
    /// </summary>
    [Fact]
    public void TheSettingsBarHidesAfterTenSecondsAndItsButtonsDoTheirJobs()
    {
        using (Play play = new Play())
        {
            play.Level(2);
            Host.Run(9.5f);
            Assert.False(Play.Shown(Hud + "/Button_setting"));
            Host.Run(1.2f);
            Assert.Equal(-550f, Play.Find(Hud + "/mask/root").transform.localPosition.x);
            play.Click(Hud + "/Button_setting");
            Host.Run(0.6f);
            Assert.Equal(-43f, Play.Find(Hud + "/mask/root").transform.localPosition.x);
            Assert.False(Play.Shown(Hud + "/Button_setting"));

            // Button_dianzan and more_game each add one opened URL, recorded in press order.
            play.Click(Hud + "/mask/root/Button_dianzan");
            play.Click(Hud + "/mask/root2/more_game");
            Assert.Equal(new[] { "market://details?id=com.Company.sly1", "https://play.google.com/store/apps/developer?id=sample-studio" }, Application.openedURLs);
            play.Click(Hud + "/mask/root2/Button_voice");
            // Sound is observed through the played list of the AudioSource on the audioManager
            // object.
            AudioSource sound = audioManager.GetInstance().GetComponent<AudioSource>();
            play.Click(Hud + "/voicePanel/root/sound");
            Assert.Equal("Sound: off", Play.TextOf(Hud + "/voicePanel/root/sound/Text"));
            // With sound off, the Button_dianzan press adds nothing to played. Once the toggle is
            // pressed again, that press and the next button press add two entries between them.
            int heard = sound.played.Count;
            play.Click(Hud + "/mask/root/Button_dianzan");
            Assert.Equal(heard, sound.played.Count);
            play.Click(Hud + "/voicePanel/root/sound");
            play.Click(Hud + "/mask/root/Button_dianzan");
            Assert.Equal(heard + 2, sound.played.Count);
            play.Click(Hud + "/voicePanel/root/close");
            Host.Run(0.5f);
            Assert.False(Play.Shown(Hud + "/voicePanel"));
            // Button_vedio/Button opens the ADPanel under the HUD. shouqi then brings back the
            // setting button within 0.6 s.
            play.Click(Hud + "/Button_vedio/Button");
            Assert.True(Play.Shown(Hud + "/ADPanel"));
            play.Click(Hud + "/mask/root/shouqi");
            Host.Run(0.6f);
            Assert.True(Play.Shown(Hud + "/Button_setting"));

            // The home button ends the level: after one frame cur_level is 0, the home panel is
            // open, the banner is off and the help button is hidden.
            play.Click(Hud + "/mask/root/Button_home");
            Host.Frame();
            Assert.Equal(0, GameManager.cur_level);
            Assert.True(homePanel.isOpen);
            Assert.False(Advertisement.Banner.showing);
            Assert.False(Play.Shown(Hud + "/Button_help"));
        }
    }

    /// <summary>
    /// L3_man is given directly and the two shelf items are picked by clicks, each followed by 1.1
    /// s so the item is settled before the next step. The bag then lists L3_man, L3_RoomKey and
    /// L3_chuizi in that order.
    /// </summary>
    [Fact]
    public void ThingsPickedUpFlyIntoTheBagArePutInTheBoxAndComeBackWithTheLevel()
    {
        using (Play play = new Play())
        {
            play.Level(2, "room/scene1");
            gameSceneManager.instance.getItem(null, "L3_man");
            play.Click(Room + "/shelf1/mask/item");
            Assert.Single(play.BagItems());
            Host.Run(1.1f);
            play.Click(Room + "/shelf2/mask/item");
            Host.Run(1.1f);
            Assert.Equal(new[] { "L3_man", "L3_RoomKey", "L3_chuizi" }, play.BagItems());

            // The box does not take L3_man, which is still in the bag at the end. Selecting
            // another item moves the Image_jihuo marker and the itemText name to it.
            play.Select("L3_man");
            play.Click(Room + "/box/click");
            play.Select("L3_RoomKey");
            Assert.True(Play.Shown(Play.Bag + "/L3_RoomKey/Image_jihuo"));
            Assert.False(Play.Shown(Play.Bag + "/L3_man/Image_jihuo"));
            Assert.Equal("Room key", Play.TextOf(Hud + "/itemText"));
            // The box takes L3_RoomKey, shows it under box/itemRoot and clears the selection, but
            // stays closed. Once L3_chuizi goes in too, box/open shows within 0.2 s.
            play.Click(Room + "/box/click");
            Assert.True(Play.Shown(Room + "/box/itemRoot/L3_RoomKey"));
            Assert.Null(gameSceneManager.instance.GetSelectOBJ());
            Host.Run(0.2f);
            Assert.False(Play.Shown(Room + "/box/open"));
            play.Select("L3_chuizi");
            play.Click(Room + "/box/click");
            Host.Run(0.2f);
            Assert.True(Play.Shown(Room + "/box/open"));
            Assert.Equal(new[] { "L3_man" }, play.BagItems());

            // openBeibao toggles the bag list; 0.6 s after the press itemRoot is hidden.
            play.Click(Hud + "/openBeibao");
            Host.Run(0.6f);
            Assert.False(Play.Shown(Hud + "/itemRoot"));

            // Loading the same level again restores what was saved: L3_man is still in the bag,
            // the picked shelf item stays hidden, and the box keeps L3_chuizi and its open state.
            play.Level(2, "room/scene1");
            Assert.Equal(new[] { "L3_man" }, play.BagItems());
            Assert.False(Play.Shown(Room + "/shelf1/mask/item"));
            Assert.True(Play.Shown(Room + "/box/itemRoot/L3_chuizi"));
            Assert.True(Play.Shown(Room + "/box/open"));
        }
    }

    /// <summary>
    /// Eight items are added directly. The content height is 94 per slot plus 10, so 8 items give
    /// 94 * 8 + 10 = 762.
    /// </summary>
    [Fact]
    public void TheBagGrowsPastSixSlotsAndClosesTheGapWhenAnItemIsUsed()
    {
        using (Play play = new Play())
        {
            play.Level(3);
            string[] items = { "L3_jiez_hi", "L3_RoomKey", "L3_tiekuai", "L3_chuizi", "L3_kong", "L3_man", "L3_zhuang", "L3_3_riji" };
            foreach (string item in items) gameSceneManager.instance.getItem(null, item);
            RectTransform content = Play.Find(Hud).transform.Find("itemRoot/root/Viewport/root").GetComponent<RectTransform>();
            Assert.Equal(items, play.BagItems());
            Assert.Equal(94 * 8 + 10, content.sizeDelta.y);

            // Using L3_zhuang and L3_3_riji leaves 6 rows. Using L3_RoomKey then leaves 5 items in
            // their remaining order, while the height stays at six slots: 94 * 6 + 10 = 574.
            gameSceneManager.instance.useItem("L3_zhuang", true);
            gameSceneManager.instance.useItem("L3_3_riji", true);
            Assert.Equal(6, content.transform.childCount);
            gameSceneManager.instance.useItem("L3_RoomKey", true);
            Assert.Equal(new[] { "L3_jiez_hi", "L3_tiekuai", "L3_chuizi", "L3_kong", "L3_man" }, play.BagItems());
            Assert.Equal(94 * 6 + 10, content.sizeDelta.y);
            // GetInventory holds the bag as item names joined by commas, in bag order.
            Assert.Equal("L3_jiez_hi,L3_tiekuai,L3_chuizi,L3_kong,L3_man", GameInfoDataManager.GetInstance().GetInventory());

            // The updataItemList message rebuilds the list. After a frame the same five items are
            // back in the same order, with the daoju child of L3_man active.
            Play.Find(Hud).SendMessage("updataItemList");
            Host.Frame();
            Assert.Equal(new[] { "L3_jiez_hi", "L3_tiekuai", "L3_chuizi", "L3_kong", "L3_man" }, play.BagItems());
            Assert.True(content.transform.Find("L3_man/daoju").gameObject.activeSelf);
        }
    }

    /// <summary>
    /// L6_dianhuahaoma opens its close-up at once with its info text. Its return button, after a
    /// frame, leaves scene1 as the only entry in panelList.
    /// </summary>
    [Fact]
    public void SelectingAnItemOpensItsCloseUpAndReturnClosesIt()
    {
        using (Play play = new Play())
        {
            play.Level(6, "plain/scene1");
            gameSceneManager.instance.getItem("L6_dianhuahaoma");
            gameSceneManager.instance.getItem("L6_zhi");
            play.Select("L6_dianhuahaoma");
            Assert.Equal("I need a file on the computer and send it to me via email. In return, I'll tell you the password", Play.TextOf("Canvas_scene/PanelRoot/Event_dianhuahaoma/info"));
            play.Click("Canvas_scene/PanelRoot/Event_dianhuahaoma/return");
            Host.Frame();
            Assert.Single(PanelManager.GetInstance().panelList);
            Assert.True(Play.Shown("Canvas_scene/PanelRoot/scene1"));

            // The L6_zhi close-up keeps its return button hidden at first, so the press waits 0.7
            // s; the view is gone 0.3 s after it.
            play.Select("L6_zhi");
            Assert.False(Play.Shown("Canvas_scene/PanelRoot/Event_zhi/return"));
            Host.Run(0.7f);
            play.Click("Canvas_scene/PanelRoot/Event_zhi/return");
            Host.Run(0.3f);
            Assert.False(Play.Shown("Canvas_scene/PanelRoot/Event_zhi"));

            // On level 7, selecting L3_bolisuip shows ok in its close-up and sets isOver12 on the
            // scenePanel_common of scene1. Its return closes the close-up with no wait and shows
            // the room view again.
            play.Level(7, "room/scene1");
            gameSceneManager.instance.getItem("L3_bolisuip");
            play.Select("L3_bolisuip");
            Assert.True(Play.Shown("Canvas_scene/PanelRoot/Event_bolisuip/ok"));
            Assert.True(PanelManager.GetInstance().GetPanel("scene1").GetComponent<scenePanel_common>().isOver12);
            play.Click("Canvas_scene/PanelRoot/Event_bolisuip/return");
            Assert.True(Play.Shown(Room));
            Assert.False(Play.Shown("Canvas_scene/PanelRoot/Event_bolisuip"));
        }
    }

    /// <summary>
    /// Each row gives a level, an item and the close-up view name. cur_level is set from the row
    /// before the item is added and selected. Each view must show its return button within 0.7 s
    /// and be hidden 0.3 s after the press.
    /// </summary>
    [Fact]
    public void EveryOtherItemWithACloseUpOpensItOnItsLevel()
    {
        using (Play play = new Play())
        {
            play.Level(2, "plain/scene1");
            string[][] closeUps =
            {
                new[] { "2", "L2_riji", "Event_L2_riji" }, new[] { "2", "L1_1_gaiwanz", "Event_ruyuanZM2" },
                new[] { "2", "L2_2_posunxj", "Event_posunxj" }, new[] { "1", "L1_1_ruyuanZM", "Event_ruyuanZM" },
                new[] { "2", "L2_1_tip", "Event_tip" }, new[] { "3", "L2_2_book", "Event_book" },
                new[] { "3", "L2_2_bingli", "Event_bingli" }, new[] { "3", "L2_2_xinfeng", "Event_xinfen" },
                new[] { "4", "L2_guanzi", "Event_guanzi" }, new[] { "4", "L2_konggz", "Event_konggz" },
                new[] { "4", "L2_xinjian", "Event_xinjian" }, new[] { "5", "L5_suiTie", "Event_tieSui" },
                new[] { "6", "L6_suipian", "Event_suizhi" }, new[] { "7", "L3_kong", "Event_kong" },
                new[] { "8", "L3_3_riji", "Event_riji" }, new[] { "8", "L3_3_shizijia", "Event_shizijia" },
            };
            foreach (string[] closeUp in closeUps)
            {
                GameManager.cur_level = int.Parse(closeUp[0]);
                gameSceneManager.instance.getItem(closeUp[1]);
                play.Select(closeUp[1]);
                Host.Run(0.7f);
                play.Click("Canvas_scene/PanelRoot/" + closeUp[2] + "/return");
                Host.Run(0.3f);
                Assert.False(Play.Shown("Canvas_scene/PanelRoot/" + closeUp[2]));
            }
        }
    }

    /// <summary>
    /// With Japanese as the device language, the item name and tip 11 come out in Japanese.
    /// </summary>
    [Fact]
    public void TextsFollowTheDeviceLanguage()
    {
        using (Play play = new Play())
        {
            Application.systemLanguage = SystemLanguage.Japanese;
            play.Level(2);
            gameSceneManager.instance.getItem("L2_2_bingli");
            play.Select("L2_2_bingli");
            Assert.Equal("カルテ", Play.TextOf(Hud + "/itemText"));
            GameManager.GetInstance().showTip(11);
            Assert.Equal("ヘルプ", Play.TextOf("Canvas_ui/Root/tipPanel/root/Text"));
            // After the language switch, selecting the same item again gives the other text, so
            // the language is read at each lookup rather than at level load. Unknown keys, such as
            // a missing item name or tip 99, give an empty string.
            Application.systemLanguage = SystemLanguage.ChineseTraditional;
            play.Select("L2_2_bingli");
            Assert.Equal("病历", Play.TextOf(Hud + "/itemText"));
            Assert.Equal(string.Empty, readItemData.getInfo("L9_none"));
            Assert.Equal(string.Empty, otherInfo.getInfo(99));
        }
    }

    /// <summary>
    /// In a fresh session the home gold label reads X3 after 0.2 s. The about button closes the
    /// home panel, and the close button of about brings it back.
    /// </summary>
    [Fact]
    public void TheHomeScreenShowsCoinsAboutMoreGamesAndTheHelpPager()
    {
        using (Play play = new Play())
        {
            const string Home = "Canvas_ui/Root/homePanel";
            Host.Run(0.2f);
            Assert.Equal("X3", Play.TextOf(Home + "/gold"));
            play.Click(Home + "/about");
            Assert.False(homePanel.isOpen);
            play.Click("Canvas_ui/Root/aboutPanel/root/close");
            Assert.True(Play.Shown(Home));

            // The more-games list has three entries whose first children are named 1, 2 and 3.
            // Pressing entry 2 and the goto of entry 3 opens one store URL each, in that order.
            play.Click(Home + "/moreGame");
            Transform content = Play.Find("Canvas_ui/Root/moreGamePanel/root/Scroll View/Viewport/Content").transform;
            Assert.Equal(new[] { "1", "2", "3" }, Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i).GetChild(0).name));
            Assert.Equal("Get it", content.GetChild(1).Find("2/goto/Text").GetComponent<Text>().text);
            play.Click(content.GetChild(1).Find("2"));
            play.Click(content.GetChild(2).Find("3/goto"));
            Assert.Equal(new[] { "market://details?id=com.example.lockedroom", "market://details?id=com.example.lastfloor" }, Application.openedURLs);

            // Start and one frame reach level 1, where reqHelp opens the pager on its first page
            // with last hidden. Four next presses reach the fifth and final page, where next is
            // hidden, and one last press shows both buttons.
            play.Click(Home + "/start");
            Host.Frame();
            GameManager.GetInstance().reqHelp();
            const string Help = "Canvas_ui/Root/helpPanel/root";
            Assert.Equal("Rate the game to unlock hints", Play.TextOf(Help + "/neirong"));
            Assert.False(Play.Shown(Help + "/last"));
            for (int i = 0; i < 4; i++) play.Click(Help + "/next");
            Assert.Equal("Some locks need a code; look for clues.", Play.TextOf(Help + "/neirong"));
            Assert.False(Play.Shown(Help + "/next"));
            play.Click(Help + "/last");
            Assert.True(Play.Shown(Help + "/next") && Play.Shown(Help + "/last"));
        }
    }
}
