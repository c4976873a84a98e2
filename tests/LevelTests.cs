/*
 * Runs level views built from small test layouts and checks how they read and keep progress flags,
 * restart or end levels, play the talk and endings of level one, pick the sign for the device
 * language and animate small parts. Views are opened with play.Level and play.Panel. Flags are
 * raised by sending OverN messages and read back through Play.Flags. Simulated time from Host.Run
 * drives each timed step, and the last test checks that a single audioManager survives scene
 * changes.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The level views and the level scripts, on small views in tests/Resources.
public class LevelTests
{
    const string Views = "Canvas_scene/PanelRoot/";

    /// <summary>
    /// scene2 follows the flags of scene1 below it. Before any flag, show/1 and dontLook are hidden
    /// and hand/mask is shown.
    /// </summary>
    [Fact]
    public void ViewsFollowTheFlagsOfTheViewsUnderThemAndKeepWhatTheyOpened()
    {
        using (Play play = new Play())
        {
            play.Level(3, "plain/scene1");
            play.Panel("story/scene2");
            Assert.False(Play.Shown(Views + "scene2/events/show/1") || Play.Shown(Views + "scene2/s4/dontLook"));
            Assert.True(Play.Shown(Views + "scene2/hand/mask"));
            // lastPanel(true) closes scene2 so that the next play.Panel opens it again after the
            // flags change.
            PanelManager.GetInstance().lastPanel(true);

            // After Over2, Over3 and Over11 reach scene1, scene2 opens with show/1, show/2, btn_3
            // and dontLook shown and hand/mask hidden.
            foreach (string over in new[] { "Over2", "Over3", "Over11" }) Play.Find(Views + "scene1").SendMessage(over);
            play.Panel("story/scene2");
            Assert.True(Play.Shown(Views + "scene2/events/show/1") && Play.Shown(Views + "scene2/events/show/2") && Play.Shown(Views + "scene2/events/btn_3"));
            Assert.False(Play.Shown(Views + "scene2/hand/mask"));
            Assert.True(Play.Shown(Views + "scene2/s4/dontLook"));

            // Over3 sent to scene2 makes scene3 open with 21 shown and its isOver21 flag set.
            Play.Find(Views + "scene2").SendMessage("Over3");
            play.Panel("story/scene3");
            Assert.True(Play.Shown(Views + "scene3/21") && Play.Flags("scene3").isOver21);

            // Reloading level 3 straight into scene3 keeps 21 shown and isOver21 set, while
            // isOver3 stays false.
            play.Level(3, "story/scene3");
            Assert.True(Play.Shown(Views + "scene3/21") && Play.Flags("scene3").isOver21);
            Assert.False(Play.Flags("scene3").isOver3);
        }
    }

    /// <summary>
    /// The 21 object of scene4 is hidden on the first load of level 8 and shown on the second, so
    /// the first visit is stored.
    /// </summary>
    [Fact]
    public void TheLastRoomOpensItsTableTheNextTime()
    {
        using (Play play = new Play())
        {
            play.Level(8, "story/scene4");
            Assert.False(Play.Shown(Views + "scene4/21"));
            play.Level(8, "story/scene4");
            Assert.True(Play.Shown(Views + "scene4/21"));
        }
    }

    /// <summary>
    /// The gameover view of level 7 stays for at least 1.9 s. By 2.2 s the level has started again,
    /// the view is gone and the bag, which held L3_man, is empty.
    /// </summary>
    [Fact]
    public void SeeingTheGhostHandStartsLevelSevenAnewAndItsTalkFollows()
    {
        using (Play play = new Play())
        {
            play.Level(7);
            gameSceneManager.instance.getItem(null, "L3_man");
            play.Panel("ghost/gameover");
            Host.Run(1.9f);
            Assert.NotNull(PanelManager.GetInstance().GetPanel("gameover"));
            Host.Run(0.3f);
            Assert.Equal(7, GameManager.cur_level);
            Assert.Null(PanelManager.GetInstance().GetPanel("gameover"));
            Assert.Empty(play.BagItems());

            // After 4 s in the ghost/scene1 view, the talk panel shows its line.
            play.Panel("ghost/scene1");
            Host.Run(4);
            Assert.Equal("That hand... it grabbed me and everything went black.", Play.TextOf(Views + "talkPanel/info/Text"));
        }
    }

    /// <summary>
    /// goto/scene1 stores step 2 at once while scene1 is still open. 0.5 s later the game scene has
    /// loaded again with no panels and level 1 current.
    /// </summary>
    [Fact]
    public void TheEndOfAStepSavesTheNextStepAndStartsLevelOneAgain()
    {
        using (Play play = new Play())
        {
            play.Level(1, "goto/scene1");
            Assert.Equal(2, GameManager.GetLevel1Step());
            Assert.NotNull(PanelManager.GetInstance().GetPanel("scene1"));
            Host.Run(0.5f);
            Assert.Equal("game", SceneManager.activeSceneName);
            Assert.Empty(PanelManager.GetInstance().panelList);
            Assert.Equal(1, GameManager.GetInstance().GetCurLevel());
        }
    }

    /// <summary>
    /// On the first run of talk/scene1, pass after 1 s and then 0.4 s more bring up anim. On the
    /// second load the talk is skipped. In room/scene1, shelf1 shows mask1 and hides mask.
    /// </summary>
    [Fact]
    public void LevelOneOpensWithItsTalkOnceThenItsAnimationAndTheFire()
    {
        using (Play play = new Play())
        {
            play.Level(1, "talk/scene1");
            Assert.True(Play.Shown(Views + "talkPanel"));
            Host.Run(1);
            play.Click(Views + "talkPanel/pass");
            Host.Run(0.4f);
            Assert.True(Play.Shown(Views + "scene1/anim"));

            play.Level(1, "talk/scene1");
            Assert.False(Play.Shown(Views + "talkPanel"));
            play.Panel("room/scene1");
            Assert.True(Play.Shown(Views + "scene1/shelf1/mask1"));
            Assert.False(Play.Shown(Views + "scene1/shelf1/mask"));
        }
    }

    /// <summary>
    /// Each case turns on one ending object in scene1. After 4 s the talk shows its line, and pass
    /// shows its animation within 0.4 s with the Tip text and GetIsPassOver at 1. Another 4.2 s
    /// later the home scene is active with cur_level 0.
    /// </summary>
    [Theory]
    [InlineData("ending1", "The door opened... but this is not the way out.", "anim1")]
    [InlineData("ending2", "The painting was hiding a passage!", "anim2")]
    [InlineData("ending3", "So you found out the secret of this ward.", "anim3")]
    public void AnEndingOfLevelOneTalksShowsItsAnimationAndATipThenGoesHome(string ending, string line, string anim)
    {
        using (Play play = new Play())
        {
            play.Level(1, "ending/scene1");
            Play.Find(Views + "scene1").transform.Find(ending).gameObject.SetActive(true);
            Host.Run(4);
            Assert.Equal(line, Play.TextOf(Views + "talkPanel/info/Text"));
            play.Click(Views + "talkPanel/pass");
            Host.Run(0.4f);
            Assert.True(Play.Shown(Views + "scene1/" + anim));
            Assert.Equal("Tip", Play.TextOf("Canvas_ui/Root/tipPanel/root/Text"));
            Assert.Equal(1, GameManager.GetInstance().GetIsPassOver());
            Host.Run(4.2f);
            Assert.Equal("home", SceneManager.activeSceneName);
            Assert.Equal(0, GameManager.cur_level);
        }
    }

    /// <summary>
    /// With Japanese as the device language, only the jp sign of cn, jp and en shows. The note is
    /// hidden 0.3 s after its close button; turned on again, it is back at scale one after 0.6 s.
    /// </summary>
    [Fact]
    public void TheSignIsInTheDeviceLanguageAndTheNoteClosesWithABounce()
    {
        using (Play play = new Play())
        {
            Application.systemLanguage = SystemLanguage.Japanese;
            play.Level(3, "langue/scene1");
            Assert.Equal(new[] { "jp" }, new[] { "cn", "jp", "en" }.Where(l => Play.Shown(Views + "scene1/sign/" + l)));

            play.Panel("popup/scene1");
            play.Click(Views + "scene1/note/close");
            Host.Run(0.3f);
            Assert.False(Play.Shown(Views + "scene1/note"));
            GameObject note = Play.Find(Views + "scene1").transform.Find("note").gameObject;
            note.SetActive(true);
            Host.Run(0.6f);
            Assert.Equal(Vector3.one, note.transform.localScale);
        }
    }

    /// <summary>
    /// A bare Text with loadingText holds 1 to 4 characters at 0.5 s and 0 to 2 characters 0.6 s
    /// later, so it has started over rather than kept growing.
    /// </summary>
    [Fact]
    public void TheLoadingTextTypesItsDotsOverAndOver()
    {
        using (Play play = new Play())
        {
            Text text = new GameObject("loading").AddComponent<Text>();
            text.gameObject.AddComponent<loadingText>();
            Host.Run(0.5f);
            Assert.InRange(text.text.Length, 1, 4);
            Host.Run(0.6f);
            Assert.InRange(text.text.Length, 0, 2);
        }
    }

    /// <summary>
    /// The instance taken before play.Level is the one returned after it. Exactly one audioManager
    /// exists under Host.roots, inactive objects included. One button press records the clip
    /// btnCommon.
    /// </summary>
    [Fact]
    public void ButtonsPlayTheirSoundOnTheOneSoundManagerKeptAcrossScenes()
    {
        using (Play play = new Play())
        {
            audioManager sound = audioManager.GetInstance();
            play.Level(2);
            play.Click("Canvas_ui/Root/uiPanel/mask/root/Button_dianzan");
            Assert.Same(sound, audioManager.GetInstance());
            Assert.Single(Host.roots.SelectMany(r => r.GetComponentsInChildren<audioManager>(true)));
            Assert.Equal(new[] { "btnCommon" }, sound.GetComponent<AudioSource>().played.Select(c => c.name));
        }
    }
}
