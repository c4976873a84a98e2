/*
 * Plays each puzzle through the Play harness. A level is loaded with a test view, items are put in
 * the bag with Give, then selected and clicked onto the puzzle, and Host.Run lets delayed steps
 * finish. Each test checks what is shown and what the bag holds, then loads the level again to see
 * the saved state come back.
 */
using UnityEngine;
using Xunit;

// The puzzles on a level view, each on a small view of its own in tests/Resources, played with
// clicks; what they save comes back when the level is loaded anew.
public class PuzzleTests
{
    const string View = "Canvas_scene/PanelRoot/scene1";

    /// <summary>
    /// Adds items straight to the bag through the scene manager with no source object, so a level
    /// must already be loaded for gameSceneManager.instance to exist.
    /// </summary>
    static void Give(params string[] items)
    {
        foreach (string item in items) gameSceneManager.instance.getItem(null, item);
    }

    [Fact]
    public void TheShelfOpensOnlyWithEachThingInItsOwnPlaceAndGivesThingsBack()
    {
        using (Play play = new Play())
        {
            const string Shelf = View + "/shelf";
            play.Level(2, "canGet/scene1");
            Give("L2_guanzi", "L2_konggz", "L2_xinjian", "L2_2_book");
            // A second click on an occupied slot takes the item back out and returns it to the
            // bag.
            play.Select("L2_konggz");
            play.Click(Shelf + "/btn_root/1");
            Assert.True(Play.Shown(Shelf + "/itemRoot/1/L2_konggz"));
            play.Click(Shelf + "/btn_root/1");
            Assert.False(Play.Shown(Shelf + "/itemRoot/1/L2_konggz"));
            Assert.Contains("L2_konggz", play.BagItems());

            // The item left in slot 1 still shows after the reload, so its placement is saved and
            // not only shown.
            play.Select("L2_guanzi");
            play.Click(Shelf + "/btn_root/1");
            play.Level(2, "canGet/scene1");
            Assert.True(Play.Shown(Shelf + "/itemRoot/1/L2_guanzi"));
            // The shelf must still be closed before each of the last three placements, so it opens
            // only when every slot holds its own item.
            foreach (string[] put in new[] { new[] { "L2_konggz", "2" }, new[] { "L2_xinjian", "3" }, new[] { "L2_2_book", "4" } })
            {
                Assert.False(Play.Shown(Shelf + "/open"));
                play.Select(put[0]);
                play.Click(Shelf + "/btn_root/" + put[1]);
            }
            // After the wait every given item has been used, including the one taken back earlier,
            // so the bag is empty.
            Host.Run(0.2f);
            Assert.True(Play.Shown(Shelf + "/open"));
            Assert.Empty(play.BagItems());
        }
    }

    [Fact]
    public void TheKeyUsedDecidesWhichDoorOpens()
    {
        using (Play play = new Play())
        {
            play.Level(3, "choice/scene1");
            Give("L3_man", "L3_chuizi", "L3_RoomKey");
            play.Select("L3_man");
            play.Click(View + "/lock/click");
            play.Select("L3_chuizi");
            play.Click(View + "/lock/click");
            play.Select("L3_RoomKey");
            play.Click(View + "/lock/click");
            Host.Run(0.2f);
            Assert.True(Play.Shown(View + "/door2"));
            Assert.False(Play.Shown(View + "/door1") || Play.Shown(View + "/door3"));
            // Only L3_chuizi leaves the bag. The other two were tried on the lock and kept, and
            // door2 opens rather than door1 or door3.
            Assert.Equal(new[] { "L3_man", "L3_RoomKey" }, play.BagItems());

            // The put state saved for L3_chuizi at index 1 brings door2 back after the reload.
            play.Level(3, "choice/scene1");
            Assert.True(Play.Shown(View + "/door2"));
            Assert.True(GameInfoDataManager.GetInstance().GetPutItemState("L3_chuizi", 1));
        }
    }

    [Fact]
    public void TheToolUsedDecidesWhichPartFallsAndIsKept()
    {
        using (Play play = new Play())
        {
            play.Level(3, "more/scene1");
            Give("L3_RoomKey", "L3_zhuang");
            play.Select("L3_RoomKey");
            play.Click(View + "/wall/click");
            // The first tool leaves both parts in place.
            Assert.True(Play.Shown(View + "/part1") && Play.Shown(View + "/part2"));
            play.Select("L3_zhuang");
            play.Click(View + "/wall/click");
            Host.Run(0.2f);
            Assert.True(Play.Shown(View + "/part1"));
            Assert.False(Play.Shown(View + "/part2"));
            // The tool is not used up here; both items stay in the bag after part2 falls.
            Assert.Equal(new[] { "L3_RoomKey", "L3_zhuang" }, play.BagItems());

            play.Level(3, "more/scene1");
            Assert.False(Play.Shown(View + "/part2"));
        }
    }

    [Fact]
    public void ACheckedPuzzleWaitsForItsFlagThenDoesAllItsCompletionSteps()
    {
        using (Play play = new Play())
        {
            play.Level(2, "cabinet/scene1");
            Give("L5_suiTie", "L3_man");
            play.Select("L3_man");
            play.Click(View + "/cabinet/slot/click");
            play.Select("L5_suiTie");
            play.Click(View + "/cabinet/slot/click");
            // Without the view's flag neither item is taken and the cabinet stays, even after the
            // wait.
            Host.Run(0.5f);
            Assert.Contains("L5_suiTie", play.BagItems());
            Assert.True(Play.Shown(View + "/cabinet"));

            // SendMessage calls Over1 on the view's components to set the flag the cabinet waits
            // for. The slot is clicked again with no new Select, relying on L5_suiTie still being
            // selected.
            Play.Find(View).SendMessage("Over1");
            play.Click(View + "/cabinet/slot/click");
            Host.Run(0.2f);
            // Completing sets flag 5 and clears flag 1, shows the door, hides the mask, uses
            // L5_suiTie and gives L3_jiez_hi.
            Assert.True(Play.Flags().isOver5);
            Assert.False(Play.Flags().isOver1);
            Assert.True(Play.Shown(View + "/door"));
            Assert.False(Play.Shown(View + "/mask"));
            Assert.Equal(new[] { "L3_man", "L3_jiez_hi" }, play.BagItems());
            Assert.True(GameInfoDataManager.GetInstance().GetPutItemState("L5_suiTie", 1));
            Assert.False(GameInfoDataManager.GetInstance().GetPutItemState("L3_man", 1));
            // The cabinet hides only after a further wait, later than the other completion steps.
            Host.Run(0.4f);
            Assert.False(Play.Shown(View + "/cabinet"));

            // The reload reads the flags back through GetOver5 and GetOver1 rather than the
            // fields.
            play.Level(2, "cabinet/scene1");
            Assert.True(Play.Flags().GetOver5() && !Play.Flags().GetOver1());
            Assert.False(Play.Shown(View + "/mask"));
            Assert.True(Play.Shown(View + "/door"));
            Assert.Equal(new[] { "L3_man", "L3_jiez_hi" }, play.BagItems());
        }
    }

    [Fact]
    public void TheCodeLockOpensOnItsDigitsInOrderAndAWrongDigitStartsItOver()
    {
        using (Play play = new Play())
        {
            const string Lock = View + "/lock/btns/";
            play.Level(4, "lock/scene1");
            // With 3 9 1 4, the 9 breaks the sequence, and the 1 and 4 that follow do not open the
            // lock. The second try, 3 1 4, opens it.
            play.Click(Lock + "3");
            play.Click(Lock + "9");
            play.Click(Lock + "1");
            // The last digit is sent as a mouse-up alone; the assert requires an active object at
            // that path.
            Assert.True(Host.MouseUp(Play.Find(Lock + "4")));
            Host.Run(0.2f);
            Assert.False(Play.Shown(View + "/drawer"));
            play.Click(Lock + "3");
            play.Click(Lock + "1");
            Assert.True(Host.MouseUp(Play.Find(Lock + "4")));
            Host.Run(0.2f);
            Assert.True(Play.Shown(View + "/drawer") && Play.Shown(View + "/safe"));
            Assert.False(Play.Shown(View + "/shelf"));
            Assert.True(Play.Flags().isOver2);

            // Clicking the lock itself hides it after the wait. The reload still shows the drawer
            // and safe and keeps flag 2 set.
            play.Click(View + "/lock");
            Host.Run(0.5f);
            Assert.False(Play.Shown(View + "/lock"));
            play.Level(4, "lock/scene1");
            Assert.True(Play.Shown(View + "/drawer") && Play.Shown(View + "/safe") && Play.Flags().isOver2);
            Assert.False(Play.Shown(View + "/shelf"));
        }
    }

    [Fact]
    public void AShelfThatHandsItsThingOverWhenOpenedDoesSoOnce()
    {
        using (Play play = new Play())
        {
            play.Level(3, "auto/scene1");
            // The wait lets the view hand over L3_man. Loading the level and waiting again must
            // not add a second one.
            Host.Run(1.1f);
            Assert.Equal(new[] { "L3_man" }, play.BagItems());
            play.Level(3, "auto/scene1");
            Host.Run(1.1f);
            Assert.Equal(new[] { "L3_man" }, play.BagItems());
        }
    }

    [Fact]
    public void TheLightsOpenWithAllButTheMiddleOneLit()
    {
        using (Play play = new Play())
        {
            const string Grid = View + "/grid/";
            play.Level(4, "lights/scene1");
            // Pressing 5 lights 5 and 2 but not 1, so a press reaches the cell beside it and not
            // the diagonal.
            play.Click(Grid + "btnRoot/5");
            Assert.True(Play.Shown(Grid + "dianLiangRoot/5") && Play.Shown(Grid + "dianLiangRoot/2") && !Play.Shown(Grid + "dianLiangRoot/1"));
            Assert.False(Play.Shown(Grid + "ximieRoot /5"));
            // Pressing the other eight after 5 was already lit does not open the safe.
            foreach (string cell in new[] { "1", "2", "3", "4", "6", "7", "8", "9" }) play.Click(Grid + "btnRoot/" + cell);
            Host.Run(0.2f);
            Assert.False(Play.Shown(View + "/safe"));

            // Clicking the grid closes it. It is switched back on by hand to reach its buttons,
            // and cell 2 being dark shows that closing cleared the lights.
            play.Click(Grid.TrimEnd('/'));
            Host.Run(0.5f);
            Play.Find(View).transform.Find("grid").gameObject.SetActive(true);
            Assert.False(Play.Shown(Grid + "dianLiangRoot/2"));
            // From all dark, each corner is pressed directly and through its two neighbours, 3
            // flips. Each edge cell gets 3 flips too, and the unpressed middle gets 4 from its
            // neighbours. All but the middle end lit.
            foreach (string cell in new[] { "1", "2", "3", "4", "6", "7", "8", "9" }) play.Click(Grid + "btnRoot/" + cell);
            Host.Run(0.2f);
            Assert.True(Play.Shown(View + "/safe") && Play.Shown(View + "/drawer"));
            play.Level(4, "lights/scene1");
            Assert.True(Play.Shown(View + "/safe") && Play.Shown(View + "/drawer"));
        }
    }

    [Fact]
    public void TheDetectorLightsEachFlagOfTheViewUnderItAndOpensWithAllFour()
    {
        using (Play play = new Play())
        {
            const string Detector = "Canvas_scene/PanelRoot/scene2/detector/";
            play.Level(8, "plain/scene1");
            // Flags 1, 2 and 4 are set on scene1 before scene2 opens. The detector lights 1 and 4
            // but not 3, and the gate stays shut.
            foreach (string over in new[] { "Over1", "Over2", "Over4" }) Play.Find(View).SendMessage(over);
            play.Panel("jce/scene2");
            Assert.True(Play.Shown(Detector + "1") && Play.Shown(Detector + "4") && !Play.Shown(Detector + "3"));
            Host.Run(0.2f);
            Assert.False(Play.Shown("Canvas_scene/PanelRoot/scene2/gate"));

            // Going back makes scene1 the active view again, so it can be found to receive Over3.
            PanelManager.GetInstance().lastPanel(true);
            Play.Find(View).SendMessage("Over3");
            play.Panel("jce/scene2");
            Host.Run(0.2f);
            Assert.True(Play.Shown("Canvas_scene/PanelRoot/scene2/gate"));
        }
    }

    [Fact]
    public void TheMachineStartsOnceBothFlagsAreSetInAnyOrder()
    {
        using (Play play = new Play())
        {
            play.Level(8, "plain/scene1");
            play.Panel("jiance/scene2");
            // Flag 16 is set before 15, and clearing 16 afterwards must not stop the machine,
            // while the flag itself stays cleared.
            Play.Flags().Over16();
            Play.Flags().Over15();
            Play.Flags().ChangeValueToFlase(16);
            Host.Run(0.2f);
            // Transform.Find reaches inactive children, unlike GameObject.Find, so activeSelf can
            // be read either way.
            Assert.True(Play.Find("Canvas_scene/PanelRoot").transform.Find("scene2/running").gameObject.activeSelf);
            Assert.False(Play.Flags().isOver16);
        }
    }
}
