/*
 * Runs a pick-up spot holding up to two items under "mask" and "mask1"; the "fire" PlayerPrefs
 * flag decides which mask is switched on. Start hides the pick-up displays, hooks both items to
 * Click, can tween "move/1" to endPositing, hides items GameInfoDataManager already records as
 * taken, and may collect item1 at once. Click passes an item to gameSceneManager.getItem, records
 * it, and calls check, which hides the matching object under CallObj. Once both items are
 * inactive, check waits half a second or tweens "move/1" home, and then heid runs the inherited
 * completion steps.
 */
using UnityEngine;
using DG.Tweening;

//2个物品的物品获得
public class GetItem_op_L1_1 : baseGuizi
{
    private Transform item1;
    private Transform showItemGet1;
    private Transform item2;
    private Transform showItemGet2;


    public int itemCount;
    public string GetItemName1;
    public string GetItemName2;
    //物品是否是道具
    public bool dontDestoryItemByLoad1;
    public bool dontDestoryItemByLoad2;
    


    public bool move;
    public Vector3 endPositing;
    public string destoryItemName;
    public string itemPathInscene;
    public bool AotoGetItem1;
    void Start()
    {
        item1 = transform.Find("mask/item");
        showItemGet1 = transform.Find("itemGet");
        item2 = transform.Find("mask1/item");
        showItemGet2 = transform.Find("itemGet1");



        showItemGet1.gameObject.SetActive(false);
        showItemGet2.gameObject.SetActive(false);
        NewEventInterface.AddOnEvent(item1, new NewEventInterface.callBC(Click), "onClick");
        NewEventInterface.AddOnEvent(item2, new NewEventInterface.callBC(Click), "onClick");

        if (PlayerPrefs.GetInt("fire", 0) == 1)
        {
            transform.Find("mask1").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("mask").gameObject.SetActive(true);
        }

        if (move)
        {
            transform.Find("move/1").DOLocalMove(endPositing, 0.5f);
        }

        if (GetItemName1 != string .Empty)
        {
            item1.gameObject.SetActive(!GameInfoDataManager.GetInstance().GetGetItemState(GetItemName1));
        }


        if (GetItemName2 != string.Empty)
        {
            item2.gameObject.SetActive(!GameInfoDataManager.GetInstance().GetGetItemState(GetItemName2));
        }

        // An item already picked up is not collected again.
        if (AotoGetItem1 == true && !GameInfoDataManager.GetInstance().GetGetItemState(GetItemName1))
        {
            Click(item1);
        }

    }
	
    void heid()
    {
        if (完成后是否隐藏自己)
        {
            // The object hides itself one second later through callbc, which gets it as the timer
            // payload.
            timerManager.GetInstance().addTimer(1f, callbc, gameObject);
        }

        if (完成后要打开的OBJ != null)
        {
            完成后要打开的OBJ.gameObject.SetActive(true);
        }

        OtherCheck();
        
    }

    private void callbc(int id, object obj)
    {
        // Any exception while casting or deactivating the payload is swallowed here.
        try
        {
            if (obj != null)
            {
                ((GameObject)obj).SetActive(false);
            }
        }
        catch { }

    }
    void Click(Transform tr)
    {
        if (tr == item1)
        {
            // check counts this item as collected because it is hidden first.
            item1.gameObject.SetActive(false);
            gameSceneManager.instance.getItem(showItemGet1, GetItemName1, dontDestoryItemByLoad1);
            GameInfoDataManager.GetInstance().ChangeGetItemState(GetItemName1, true);
            
            check(GetItemName1);
        }
        else if (tr == item2)
        {
            item2.gameObject.SetActive(false);
            gameSceneManager.instance.getItem(showItemGet2, GetItemName2, dontDestoryItemByLoad2);
            GameInfoDataManager.GetInstance().ChangeGetItemState(GetItemName2, true);
            check(GetItemName2);
        }

        
    }

    void doHeid(int id, object obj)
    {
        heid();
    }

    void check(string itemName)
    {
        if (itemPathInscene != string.Empty)
        {
            // The in-scene path is the prefix plus the item name, so prefix "props/" and item
            // "key" look up "props/key" under CallObj.
            var tr = CallObj.transform.Find(itemPathInscene + itemName);
            if (tr != null)
            {
                tr.gameObject.SetActive(false);
            }
            else
            {
                print("请添加item物体--" + CallObj.name + "---" + itemPathInscene + itemName);
            }
        }



        // An item hidden in Start because it was already taken counts as done, so if item2 was
        // taken earlier, one click on item1 finishes the spot.
        if (item1.gameObject.activeSelf == false && item2.gameObject.activeSelf == false)
        {
            if (move)
            {
                transform.Find("move/1").DOLocalMove(new Vector3(0, 0, 0f), 0.5f).OnKill(heid);
            }else
            {
                // Without the tween, the timer waits the same half second before heid.
                timerManager.GetInstance().addTimer(0.5f, doHeid);
            }

            if (destoryItemName != string.Empty)
            {
                gameSceneManager.instance.useItem(destoryItemName, true);
            }
            
        }

        
    }
}
