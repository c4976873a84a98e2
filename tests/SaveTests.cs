/*
 * Drives GameInfoDataManager directly, setting GameManager.cur_level by hand to pick which level's
 * stored states each call reads or writes. The tests check that states stay per level and that
 * deleLevelData clears one level only.
 */
using UnityEngine;
using Xunit;

// The save store.
public class SaveTests
{
    [Fact]
    public void LevelStatesAreKeptPerLevelAndWipedOneLevelAtATime()
    {
        using (Play play = new Play())
        {
            GameInfoDataManager data = GameInfoDataManager.GetInstance();
            GameManager.cur_level = 3;
            data.ChangeGuiZiState("door", 2, true);
            data.ChangePutItemState("cup", 2, true);
            data.ChangeGetItemState("L3_RoomKey", true);
            data.ChangeOPState("lids", true);
            data.ChangeOPState("lid", true);
            data.saveInventory("L3_chuizi");
            data.saveDontDestoryInventory("L3_man");
            GameManager.cur_level = 4;
            data.saveDontDestoryInventory("L3_zhuang");
            // At level 4 the level 3 door reads false, while the kept inventory lists items from
            // both levels joined by a comma.
            Assert.False(data.GetGuiZiState("door", 2));
            Assert.Equal("L3_man,L3_zhuang", data.GetAllDontDestoryInventory());

            GameManager.cur_level = 3;
            Assert.True(data.GetGuiZiState("door", 2) && data.GetPutItemState("cup", 2) && data.GetGetItemState("L3_RoomKey") && data.GetOPState("lid", false));
            // Put states keep their index: cup is true at 2 but false at 1.
            Assert.False(data.GetPutItemState("cup", 1));
            Assert.Equal("L3_chuizi", data.GetInventory());

            data.deleLevelData(3);
            Assert.False(data.GetGuiZiState("door", 2) || data.GetPutItemState("cup", 2) || data.GetGetItemState("L3_RoomKey"));
            // GetOPState returns its second argument when nothing is stored, so true with true and
            // false with false shows the lid key is gone.
            Assert.True(data.GetOPState("lid", true));
            Assert.False(PlayerPrefs.HasKey("L3PutItemState_2cup") || data.GetOPState("lid", false));
            Assert.Equal(string.Empty, data.GetInventory());
            // The kept inventory loses level 3's item but keeps the one saved at level 4.
            Assert.Equal("L3_zhuang", data.GetAllDontDestoryInventory());
        }
    }

    [Fact]
    public void UsingAnItemTakesItFromTheLevelThenFromTheFirstLevelThatKeepsIt()
    {
        using (Play play = new Play())
        {
            GameInfoDataManager data = GameInfoDataManager.GetInstance();
            GameManager.cur_level = 2;
            data.saveDontDestoryInventory("L2_riji");
            GameManager.cur_level = 5;
            data.saveInventory("L5_suiTie");
            data.saveInventory("L5_suiTie");
            data.saveDontDestoryInventory("L2_riji");

            // One use leaves the level inventory empty, although the item was saved twice.
            Assert.True(data.useInventory("L5_suiTie"));
            Assert.Equal(string.Empty, data.GetInventory());
            // useInventory finds nothing for an item held only in the kept inventory.
            Assert.False(data.useInventory("L2_riji"));
            // The kept copy is taken from level 2 first, so level 5 still holds its own.
            Assert.True(data.useDontDestoryInventory("L2_riji"));
            Assert.Equal(string.Empty, data.GetDontDestoryInventory(2));
            Assert.Equal("L2_riji", data.GetDontDestoryInventory(5));
        }
    }
}
