/*
 * Runs the in-level HUD: a side menu that slides away after ten seconds, a sliding inventory strip
 * of item slots, the pickup animation for new items, and the opening of event panels when an item
 * is selected. Awake finds the child transforms by path and sends every click on the buttons it
 * registers to Click, which dispatches by comparing the clicked transform. Item slots under
 * itemRoot are kept in step with itemCount and itemListName by initAddItem and deleItem, or
 * rebuilt from gameSceneManager's item list by updataItemList. Selecting a slot highlights it,
 * reports it to gameSceneManager, and hands its name to hasEvent, which picks a panel from the
 * name and GameManager.cur_level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// HUD component exposed through the static instance, which Awake overwrites, so the most recently
/// awakened HUD wins.
/// </summary>
public class uiManager : MonoBehaviour
{

    /// <summary>
    /// Button transforms below are resolved by path in Awake; a renamed child in the hierarchy
    /// makes Find return null and the later calls fail.
    /// </summary>
    Transform btn_help;
    Transform btn_home;
    Transform btn_dianzan;
    Transform btn_moreGame;
    Transform Gold;

    /// <summary>
    /// Content transform inside the scroll view that holds the slots; its height is set to 94 units
    /// per slot plus 10.
    /// </summary>
    Transform itemRoot;
    /// <summary>
    /// Whole inventory panel; showInventory toggles it and slides it between x 655 and x 524.
    /// </summary>
    Transform itemRootShow;
    Transform Magnifier;
    /// <summary>
    /// Hidden template slot, named "item", that is cloned when more than six slots are needed.
    /// </summary>
    Transform itemClone;
    Transform addGoldRoot;

    Transform setting_btn;
    /// <summary>
    /// The root and root2 groups make up the side menu that hideSetting slides out and the settings
    /// button slides back in.
    /// </summary>
    Transform root;
    Transform vedio_btn;
    Transform removeAD_btn;
    Transform root2;
    Transform voice_btn;
    Transform shouHui_btn;
    Transform huiquBtn;

    public static uiManager instance;

    /// <summary>
    /// Number of items added through initAddItem minus those removed by deleItem; it picks the next
    /// slot index, the strip height and the pickup target.
    /// </summary>
    public int itemCount;


    //增加物品存储
    ArrayList DontDestoryInventoryItems = new ArrayList();
    /// <summary>
    /// Item names in slot order; deleItem lays the slots out again from this list when there are
    /// six or fewer.
    /// </summary>
    ArrayList itemListName = new ArrayList();

    /// <summary>
    /// While true, Update counts showTime up and hides the side menu once it reaches ten seconds.
    /// </summary>
    bool isShowSetting;
    float showTime;

    /// <summary>
    /// Panel slots reused by the event handlers; each handler only loads a new panel when its slot
    /// is null or inactive, and closePanel checks all of them.
    /// </summary>
    public GameObject showOBJ1;
    public GameObject showOBJ2;
    public GameObject showOBJ3;
    public GameObject showOBJ4;
    public GameObject showOBJ5;
    public GameObject showOBJ6;
    public GameObject showOBJ7;
    public GameObject showOBJ8;
    public GameObject showOBJ9;
    public GameObject showOBJ10;

    /// <summary>
    /// Panel for items whose name contains "zhi"; zhi1OBJ is only checked in closePanel here.
    /// </summary>
    public GameObject zhiOBJ;
    public GameObject zhi1OBJ;

    public GameObject commonOBJ1;
    public GameObject commonOBJ2;
    public GameObject commonOBJ3;
    public GameObject commonOBJ4;

    /// <summary>
    /// Bag button and its open-state counterpart; they are not found in Awake, so they must already
    /// be assigned when Awake registers them for clicks.
    /// </summary>
    public Transform beibao;
    public Transform openBeibao;


    /// <summary>
    /// Resolves the HUD children and wires their clicks before the first Update, so Update and
    /// Click can rely on these fields.
    /// </summary>
    void Awake()
    {

        instance = this;
        isShowSetting = true;
        itemCount = 0;
        showTime = 0;
        root = transform.Find("mask/root");
        root2 = transform.Find("mask/root2");
        setting_btn = transform.Find("Button_setting");
        btn_help = transform.Find("Button_help");
        btn_home = transform.Find("mask/root/Button_home");
        btn_dianzan = transform.Find("mask/root/Button_dianzan");
        btn_moreGame = transform.Find("mask/root2/more_game");
        Gold = transform.Find("mask/root/Button_Gold");
        itemRoot = transform.Find("itemRoot/root/Viewport/root");
        itemRootShow = transform.Find("itemRoot");
        huiquBtn = itemRootShow.Find("huiqu");
        itemClone = transform.Find("item");
        addGoldRoot = transform.Find("mask/root/Button_Gold");
        vedio_btn = transform.Find("Button_vedio/Button");
        removeAD_btn = transform.Find("mask/root/Button_removeAD");
        voice_btn = transform.Find("mask/root2/Button_voice");
        shouHui_btn = transform.Find("mask/root/shouqi");

        // Each registered transform calls Click with itself, which is why Click compares the
        // argument against these fields.
        NewEventInterface.AddOnEvent(shouHui_btn, Click, "onClick");
        NewEventInterface.AddOnEvent(btn_help, Click, "onClick");
        NewEventInterface.AddOnEvent(btn_home, Click, "onClick");
        NewEventInterface.AddOnEvent(btn_dianzan, Click, "onClick");
        NewEventInterface.AddOnEvent(btn_moreGame, Click, "onClick");
        NewEventInterface.AddOnEvent(addGoldRoot, Click, "onClick");
        NewEventInterface.AddOnEvent(setting_btn, Click, "onClick");
        NewEventInterface.AddOnEvent(vedio_btn, Click, "onClick");
        NewEventInterface.AddOnEvent(removeAD_btn, Click, "onClick");
        NewEventInterface.AddOnEvent(voice_btn, Click, "onClick");
        NewEventInterface.AddOnEvent(beibao, Click, "onClick");
        NewEventInterface.AddOnEvent(openBeibao, Click, "onClick");
        NewEventInterface.AddOnEvent(huiquBtn, Click, "onClick");
        // Shows the gold count read once here; it is not refreshed anywhere in this class.
        transform.Find("mask/root/Button_Gold/Text").GetComponent<Text>().text = "X" + GameManager.GetInstance().getGoldCount();
        // Level 0 hides the side menu, help and video buttons; Update also skips the auto-hide
        // timer on this level.
        if (GameManager.cur_level == 0)
        {
            setting_btn.gameObject.SetActive(false);
            root.gameObject.SetActive(false);
            root2.gameObject.SetActive(false);
            btn_help.gameObject.SetActive(false);
            transform.Find("Button_vedio").gameObject.SetActive(false);
        }

    }


    /// <summary>
    /// Auto-hides the side menu ten seconds after it was last shown or its timer was reset; levels
    /// 0 and 122 are skipped, and 122 is the value the home button sets before leaving.
    /// </summary>
    void Update()
    {
        if (GameManager.cur_level == 122 || GameManager.cur_level == 0)
        {
            return;
        }
        if (isShowSetting)
        {
            showTime += Time.deltaTime;
            // showTime accumulates frame time, so at 60 frames per second this fires after about
            // 600 frames.
            if (showTime >= 10)
            {
                hideSetting();
            }
        }
    }

    /// <summary>
    /// Stops the timer and slides the side menu off screen; the settings button reappears only when
    /// the root tween ends.
    /// </summary>
    void hideSetting()
    {
        isShowSetting = false;
        showTime = 0;
        // OnKill runs when the tween finishes or is killed, so showBtn also runs if this tween is
        // cut short.
        root.DOLocalMoveX(-550f, 0.5f).OnKill(showBtn);
        root2.DOLocalMoveY(338f, 0.5f);
    }
    void showBtn()
    {

        setting_btn.gameObject.SetActive(true);
    }

    /// <summary>
    /// Toggles the inventory panel by its active state: closing slides it out and deactivates it at
    /// the end, opening activates it first so the slide is visible.
    /// </summary>
    void showInventory()
    {
        if (itemRootShow.gameObject.activeSelf)
        {
            // The close button is hidden at once so it cannot be pressed again during the slide;
            // heid1 then swaps the bag buttons back.
            itemRootShow.DOLocalMoveX(655, 0.5f).OnKill(heid1);
            huiquBtn.gameObject.SetActive(false);
        }
        else
        {
            // The panel must be active before its tween starts, otherwise the slide would run on a
            // hidden object.
            itemRootShow.gameObject.SetActive(true);
            beibao.gameObject.SetActive(false);
            openBeibao.gameObject.SetActive(true);
            itemRootShow.DOLocalMoveX(524, 0.5f).OnKill(show1);
        }
    }
    void heid1()
    {
        itemRootShow.gameObject.SetActive(false);
        beibao.gameObject.SetActive(true);
        openBeibao.gameObject.SetActive(false);
    }
    void show1()
    {
        huiquBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// Handles every button registered in Awake; a click sound plays before dispatch, even for
    /// branches that then do nothing.
    /// </summary>
    public void Click(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == btn_help)
        {
            GameManager.GetInstance().reqHelp();
        }
        else if (tr == btn_home)
        {
            // Without an ad_script instance the home button does nothing, so the scene change only
            // happens after the banner is hidden.
            if (ad_script.instance == null)
            {
                return;
            }
            ad_script.GetInstance().hiedBanner();
            // Setting level 122 stops Update's auto-hide timer while the loading scene loads.
            GameManager.cur_level = 122;
            Application.LoadLevelAsync("loading");

        }
        else if (tr == btn_dianzan)
        {
            // Clicks on rating and gold reset showTime, giving the side menu another ten seconds
            // before it hides.
            showTime = 0;
            GameManager.GetInstance().goToPJ();
        }
        else if (tr == btn_moreGame)
        {
            GameManager.GetInstance().moGame();
        }
        else if (tr == removeAD_btn)
        {
            GameManager.BuyAD();
        }
        else if (tr == beibao || tr == huiquBtn || tr == openBeibao)
        {
            showInventory();
        }
        else if (tr == addGoldRoot)
        {
            showTime = 0;
            PanelManager.GetInstance().LoadOther("Prefabs/public/ADPanel", this.transform);
        }
        else if (tr == voice_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/voicePanel", this.transform);
        }
        else if (tr == setting_btn)
        {
            setting_btn.gameObject.SetActive(false);
            root.DOLocalMoveX(-43f, 0.5f);
            root2.DOLocalMoveY(49f, 0.5f);
            isShowSetting = true;
            showTime = 0;
        }
        else if (tr == vedio_btn)
        {

            PanelManager.GetInstance().LoadOther("Prefabs/public/ADPanel", this.transform);

        }
        else if (tr == shouHui_btn)
        {
            hideSetting();
        }

    }

    /// <summary>
    /// Empties every slot: hides icon and highlight, removes Button listeners and renames it
    /// "item", the name selectItem treats as an empty slot.
    /// </summary>
    void deleImage()
    {
        for (int i = 0; i < itemRoot.childCount; i++)
        {
            Transform item = itemRoot.GetChild(i);
            item.Find("daoju").gameObject.SetActive(false);
            item.Find("Image_jihuo").gameObject.SetActive(false);
            item.GetComponent<Button>().onClick.RemoveAllListeners();
            item.name = "item";
        }
    }
    /// <summary>
    /// Appends one item to the strip: slot index itemCount-1 for the first six, a new clone after
    /// that; the first branch needs itemRoot to already have six children.
    /// </summary>
    public void initAddItem(string itemName)
    {
        itemCount++;
        print(itemName + "------" + itemCount);
        itemListName.Add(itemName);
        Transform target_item;
        if (itemCount <= 6)
        {
            target_item = itemRoot.GetChild(itemCount - 1);
        }
        else
        {
            target_item = GameObject.Instantiate<Transform>(itemClone);
            target_item.SetParent(itemRoot, false);
            target_item.gameObject.SetActive(true);
        }
        // Icons come from Resources under "item/" plus the item name; a missing sprite falls back
        // to "default" and logs the name.
        Sprite sp = Resources.Load("item/" + itemName, typeof(Sprite)) as Sprite;
        if (sp == null)
        {
            print("没有找到资源,已经加载默认图标，请检查！！！" + itemName);
            sp = Resources.Load("default", typeof(Sprite)) as Sprite;
        }
        // The slot is renamed to the item name, which deleItem, selectItem and hasEvent use to
        // identify it.
        target_item.name = itemName;
        GameObject item=target_item.Find("daoju").gameObject;
        item.GetComponent<Image>().sprite = sp;
        NewEventInterface.AddOnEvent(target_item, selectItem, "ButtononClick");
        item.SetActive(true);


        // The strip height never drops below six slots: with 6 or fewer children it is 94*6+10 =
        // 574; with 8 items it is 94*8+10 = 762.
        int itemCount_temp = 0;
        if (itemRoot.childCount < 7)
        {
            itemCount_temp = 6;
        }
        else
        {
            itemCount_temp = itemCount;
        }
        itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 94 * itemCount_temp + 10);

    }
    public void addItem(string itemName)
    {
        initAddItem(itemName);
    }
    /// <summary>
    /// Removes one item by name: consumes it from the normal store or else the cross-scene store,
    /// then updates the slots and strip height.
    /// </summary>
    public void deleItem(string itemName)
    {
        // Names not in itemListName are ignored, so itemCount and the stores stay untouched.
        if (!itemListName.Contains(itemName))
        {
            print("没有该道具--" + itemName);
            return;
        }
        // The normal inventory is tried first; the cross-scene store is only tried when that
        // fails, and failure of both only logs.
        if (!GameInfoDataManager.GetInstance().useInventory(itemName))
        {
            if (!GameInfoDataManager.GetInstance().useDontDestoryInventory(itemName))
            {
                print("存储数据里没有找到该道具！！！");
            }
        }

        itemCount--;
        // ArrayList.Remove drops only the first match, so with duplicate names one entry is
        // removed per call.
        itemListName.Remove(itemName);
        // With six or fewer children the slots are fixed, so they are cleared and refilled from
        // index 0 to close the gap left by the removed item.
        if(itemRoot.childCount < 7)
        {
            deleImage();
            for(int i = 0; i < itemListName.Count; i++)
            {
                // Indices stay below the child count here because itemListName now has one fewer
                // entry than the filled slots had.
                addItem1((string)itemListName[i],i);
            }
        }
        else
        {
            // With seven or more children the first slot with the matching name is removed
            // outright.
            for (int i = 0; i < itemRoot.childCount; i++)
            {
                if (itemRoot.GetChild(i).name == itemName)
                {
                    // DestroyImmediate removes the child at once, so the childCount check below
                    // already sees the new count; for example 7 children become 6 and the strip
                    // shrinks to six slots.
                    DestroyImmediate(itemRoot.GetChild(i).gameObject);
                    break;
                }
            }
        }
        int itemCount_temp = 0;
        if (itemRoot.childCount < 7)
        {
            itemCount_temp = 6;
            // Once the strip is back to six slots its content y is reset to 0, scrolling it back
            // to the top.
            itemRoot.localPosition = new Vector3(itemRoot.localPosition.x, 0, 0);
        }
        else
        {
            itemCount_temp = itemCount;
        }
        itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 94 * itemCount_temp + 10);
    }
    /// <summary>
    /// Refills the slot at a given index for deleItem; unlike initAddItem it changes neither
    /// itemCount nor itemListName.
    /// </summary>
    void addItem1(string itemName, int index)
    {
        Transform target_item;
        if (index < 6)
        {
            target_item = itemRoot.GetChild(index);
        }
        else if (itemRoot.GetChild(index) == null)
        {
            target_item = GameObject.Instantiate<Transform>(itemClone);
            target_item.SetParent(itemRoot, false);
            target_item.gameObject.SetActive(true);
        }
        else
        {
        target_item = itemRoot.GetChild(index);
        }


        Sprite sp = Resources.Load("item/" + itemName, typeof(Sprite)) as Sprite;
        if (sp == null)
        {
            print("没有找到资源,已经加载默认图标，请检查！！！" + itemName);
            sp = Resources.Load("default", typeof(Sprite)) as Sprite;
        }
        target_item.name = itemName;
        GameObject item = target_item.Find("daoju").gameObject;
        item.GetComponent<Image>().sprite = sp;
        NewEventInterface.AddOnEvent(target_item, selectItem, "ButtononClick");
        item.SetActive(true);


    }

    /// <summary>
    /// Rebuilds the whole strip from gameSceneManager's item list, replacing all existing slots.
    /// </summary>
    public void updataItemList()
    {
        intItemList();

    }
    /// <summary>
    /// Replaces all slots with item_count fresh clones of the template and sizes the strip, still
    /// at least six slots high.
    /// </summary>
    public void initItemRoot(int item_count)
    {
        for (int i = 0; i < itemRoot.childCount; i++)
        {
            // Destroy is deferred to the end of the frame, so the old children are detached below
            // and the new clones are the only children.
            Destroy(itemRoot.GetChild(i).gameObject);
        }
        // Detaching makes childCount 0 at once, so GetChild(i) in intItemList reaches the new
        // clones and not the children still pending destruction.
        itemRoot.DetachChildren();
        int itemCount_temp = 0;
        if (item_count < 7)
        {
            itemCount_temp = 6;
        }
        else
        {
            itemCount_temp = item_count;
        }
        // Exactly item_count clones are made, so with fewer than six items the strip is six slots
        // high but holds fewer children.
        for (int i = 0; i < item_count; i++)
        {
            Transform target_item = GameObject.Instantiate<Transform>(itemClone);
            target_item.SetParent(itemRoot, false);
            target_item.gameObject.SetActive(true);

        }
        itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0,94*itemCount_temp+10);
    }

    /// <summary>
    /// Turns off the highlight on every slot; the argument is not consulted.
    /// </summary>
    public void clearSeleObj(GameObject go)
    {
        int count = itemRoot.childCount;
        for(int i=0;i< count; i++)
        {
            itemRoot.GetChild(i).Find("Image_jihuo").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills the clones made by initItemRoot in list order with icon, name and select handler;
    /// itemCount and itemListName are not changed here.
    /// </summary>
    void intItemList()
    {
        List<string> itemList = gameSceneManager.instance.itemList;
        initItemRoot(itemList.Count);
        for (int i = 0; i < itemList.Count; i++)
        {
            Sprite sp = Resources.Load("item/" + itemList[i], typeof(Sprite)) as Sprite;
            if (sp == null)
            {
                print(itemList[i]);
                print("没有找到资源");
                sp = Resources.Load("default", typeof(Sprite)) as Sprite;
            }
            itemRoot.GetChild(i).name = itemList[i];
            GameObject item = itemRoot.GetChild(i).Find("daoju").gameObject;
            item.GetComponent<Image>().sprite = sp;
            NewEventInterface.AddOnEvent(itemRoot.GetChild(i), selectItem, "ButtononClick");
            item.SetActive(true);
        }
    }

    /// <summary>
    /// Highlights the clicked slot and reports it to gameSceneManager; a slot named "item" is
    /// empty, so its highlight is turned off again and null is reported.
    /// </summary>
    public void selectItem(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/lookItem");
        for(int i = 0; i < itemRoot.childCount; i++)
        {
            itemRoot.GetChild(i).Find("Image_jihuo").gameObject.SetActive(false);
        }

        if (tr != null)
        {
            Transform select_left = tr.Find("Image_jihuo");
            select_left.gameObject.SetActive(true);
            if (tr.name == "item")
            {
                select_left.gameObject.SetActive(false);
                gameSceneManager.instance.onSelectItem(null);
            }
            else
            {
                gameSceneManager.instance.onSelectItem(tr.gameObject);
            }
        }

        //进入事件
        hasEvent(tr.name);
        ShowText.instance.showText(tr.name);
    }


    /// <summary>
    /// 假设为true，则该道具存储在dontDestoryItemInventory类中，不会随着加载而自动销毁
    /// </summary>
    /// <param name="dontDestoryItemByLoad">是否需要跨场景存储--ture--需要 falses---不需要</param>
    public void GetItem(Transform item, string itemName, bool dontDestoryItemByLoad = false)
    {

        if (dontDestoryItemByLoad)
        {
            GameInfoDataManager.GetInstance().saveDontDestoryInventory(itemName);

        }
        else
        {

            GameInfoDataManager.GetInstance().saveInventory(itemName);
        }

        if (item == null)
        {
            gameSceneManager.instance.getItem(itemName);
            return;
        }
        // Clones the scene object at its own position so the original is left in place while the
        // copy animates.
        GameObject go = Instantiate(item.gameObject, item.position, item.rotation, item.parent) as GameObject;
        item = go.transform;

        // Reparenting with worldPositionStays true keeps the copy where it was on screen before it
        // moves to this HUD's centre.
        item.SetParent(this.transform, true);
        item.gameObject.SetActive(true);
        item.GetComponent<Image>().material = null;

        item.DOLocalMove(new Vector3(0, 0, 0), 0.5f);

        // Move to centre and scale to 2 both take 0.5 s; onOver1 starts when the scale tween ends.
        item.DOScale(2, 0.5f).OnKill(() =>
        {
            onOver1(item, itemName);
        });
    }
    /// <summary>
    /// Shrinks the copy to nothing while moving it toward the bag over the same 0.5 s, then onOver2
    /// finishes the pickup.
    /// </summary>
    void onOver1(Transform item, string itemName)
    {

        item.DOScale(0, 0.5f).OnKill(() =>
        {
            onOver2(item, itemName);
        });
        if (itemRootShow.gameObject.activeSelf)
        {
            // With the panel open the target is a slot height: y = 100-(itemCount-1)*100, so
            // itemCount 1 gives 100, 2 gives 0, 3 gives -100; from 4 on the target is fixed at
            // -163.
            if (itemCount < 4)
            {
                item.DOLocalMove(new Vector3(beibao.transform.localPosition.x, 100 - (itemCount - 1) * 100, 0), 0.5f);
            }
            else
            {
                item.DOLocalMove(new Vector3(beibao.transform.localPosition.x, -163, 0), 0.5f);
            }
        }
        else
        {
            item.DOLocalMove(beibao.transform.localPosition, 0.5f);
        }
    }
    /// <summary>
    /// Only after the animation is the item handed to gameSceneManager; the temporary copy is then
    /// destroyed.
    /// </summary>
    void onOver2(Transform item, string itemName)
    {
        item.gameObject.SetActive(false);
        gameSceneManager.instance.getItem(itemName);
        DestroyObject(item.gameObject);
    }
    /// <summary>
    /// Picks the panel for a selected item: name rules that apply on every level come first, then a
    /// per-level handler chosen by GameManager.cur_level; levels without a case do nothing.
    /// </summary>
    void hasEvent(string name)
    {
        // Any name containing "zhi" opens the zhi panel unless it also contains "jiez"; this
        // branch runs before the exact-name checks.
        if (name.Contains("zhi") && !name.Contains("jiez"))
        {
            closePanel(zhiOBJ);
            if (zhiOBJ == null || !zhiOBJ.gameObject.activeSelf)
            {

                zhiOBJ = PanelManager.GetInstance().Load(string.Empty, "Event_zhi");
            }
            // show is sent on each selection, including when the panel was already open and no new
            // one was loaded.
            zhiOBJ.SendMessage("show");
        }
        else if(name == "L2_riji")
        {
            closePanel(showOBJ10);
            if (showOBJ10 == null || !showOBJ10.gameObject.activeSelf)
            {

                showOBJ10 = PanelManager.GetInstance().Load("riji/", "Event_L2_riji");
            }
        }
        else if(name == "L1_1_gaiwanz")
        {
            closePanel(showOBJ9);
            if (showOBJ9 == null || !showOBJ9.gameObject.activeSelf)
            {

                showOBJ9 = PanelManager.GetInstance().Load("game1/scene/", "Event_ruyuanZM2");
            }

        }else if(name=="L2_2_posunxj")
        {
            closePanel(showOBJ8);
            if (showOBJ8 == null || !showOBJ8.gameObject.activeSelf)
            {

                showOBJ8 = PanelManager.GetInstance().Load("game3/scene/", "Event_posunxj");
            }
        }else
        {
            // Cases cover levels 1 to 8; their order does not matter since each is an exact match.
            switch (GameManager.cur_level)
            {
                case 1:
                    doScene1Event(name);
                    break;
                case 2:
                    doScene2Event(name);
                    break;
                case 3:
                    doScene3Event(name);
                    break;
                case 4:
                    doScene4Event(name);
                    break;
                case 7:
                    doScene7Event(name);
                    break;
                case 5:
                    doScene5Event(name);
                    break;
                case 6:
                    doScene6Event(name);
                    break;
                case 8:
                    doScene8Event(name);
                    break;
            }
        }
        
    }


    /// <summary>
    /// For each of the 16 tracked panels that still exists, is active and is not the one passed in,
    /// calls gameSceneManager.lastPanel(false) once; the passed panel is skipped so the caller can
    /// reuse it.
    /// </summary>
    void closePanel(GameObject selfobj)
    {
        
        // The implicit bool of a Unity object is false for destroyed objects, so panels destroyed
        // elsewhere are skipped rather than failing.
        if (zhiOBJ && zhiOBJ.gameObject.activeSelf&& selfobj!=zhiOBJ)
        {
            
            gameSceneManager.instance.lastPanel(false);
        }
        if (zhi1OBJ && zhi1OBJ.gameObject.activeSelf && selfobj != zhi1OBJ)
        {
            
            gameSceneManager.instance.lastPanel(false);
        }
        if (showOBJ1 && showOBJ1.gameObject.activeSelf&& selfobj != showOBJ1)
        {
            gameSceneManager.instance.lastPanel(false);
        }
        if (showOBJ2 && showOBJ2.gameObject.activeSelf&& selfobj != showOBJ2)
        {
            gameSceneManager.instance.lastPanel(false);
        }
        if (showOBJ3 && showOBJ3.gameObject.activeSelf && selfobj != showOBJ3)
        {
            gameSceneManager.instance.lastPanel(false);
        }
        if (showOBJ4 && showOBJ4.gameObject.activeSelf && selfobj != showOBJ4)
        {
            gameSceneManager.instance.lastPanel(false);
        }
        if (showOBJ5 && showOBJ5.gameObject.activeSelf && selfobj != showOBJ5)
        {
            gameSceneManager.instance.lastPanel(false);
        }
        if (showOBJ6 && showOBJ6.gameObject.activeSelf && selfobj != showOBJ6)
        {
            gameSceneManager.instance.lastPanel(false);
        }
        if (showOBJ7 && showOBJ7.gameObject.activeSelf&& selfobj != showOBJ7)
        {
            gameSceneManager.instance.lastPanel(false);
        }
        if (showOBJ8 && showOBJ8.gameObject.activeSelf && selfobj != showOBJ8)
        {
            gameSceneManager.instance.lastPanel(false);
        }
        if (showOBJ9 && showOBJ9.gameObject.activeSelf&& selfobj != showOBJ9)
        {
            gameSceneManager.instance.lastPanel(false);
        }
        if (showOBJ10 && showOBJ10.gameObject.activeSelf && selfobj != showOBJ10)
        {
            gameSceneManager.instance.lastPanel(false);
        }
        if (commonOBJ1 && commonOBJ1.gameObject.activeSelf && selfobj != commonOBJ1)
        {
            gameSceneManager.instance.lastPanel(false);
        }
        if (commonOBJ2 && commonOBJ2.gameObject.activeSelf && selfobj != commonOBJ2)
        {
            gameSceneManager.instance.lastPanel(false);
        }

        if (commonOBJ3 && commonOBJ3.gameObject.activeSelf && selfobj != commonOBJ3)
        {
            gameSceneManager.instance.lastPanel(false);
        }
        if (commonOBJ4 && commonOBJ4.gameObject.activeSelf && selfobj != commonOBJ4)
        {
            gameSceneManager.instance.lastPanel(false);
        }
    }
    /// <summary>
    /// Level 8 handlers: each known item name maps to one panel slot and one panel, loaded through
    /// gameSceneManager only when the slot is empty or inactive.
    /// </summary>
    void doScene8Event(string name)
    {

        if (name == "L3_3_riji")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {

                showOBJ1 = gameSceneManager.instance.showPanel("Event_riji");
            }
        }
        else if (name == "L3_3_shizijia")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf)
            {

                showOBJ2 = gameSceneManager.instance.showPanel("Event_shizijia");
            }
        }

    }
    /// <summary>
    /// Level 1 has a single item event in this handler.
    /// </summary>
    void doScene1Event(string name)
    {
        
        if (name == "L1_1_ruyuanZM")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {

                showOBJ1 = gameSceneManager.instance.showPanel("Event_ruyuanZM");
            }
        }
            
    }
    /// <summary>
    /// Level 2 opens the tip panel into showOBJ1.
    /// </summary>
    void doScene2Event(string name)
    {
        if (name == "L2_1_tip")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {

                showOBJ1 = gameSceneManager.instance.showPanel("Event_tip");
            }
        }

    }
    /// <summary>
    /// Level 7 uses showOBJ1 and showOBJ2 for its two item events.
    /// </summary>
    void doScene7Event(string name)
    {
        if (name == "L3_bolisuip")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {

                showOBJ1 = gameSceneManager.instance.showPanel("Event_bolisuip");
            }
        }else
        if (name == "L3_kong")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf)
            {

                showOBJ2 = gameSceneManager.instance.showPanel("Event_kong");
            }
        }
    }
    /// <summary>
    /// Level 3 uses slots 1, 2 and 4 for its three item events.
    /// </summary>
    void doScene3Event(string name)
    {
        if (name == "L2_2_book")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {

                showOBJ1 = gameSceneManager.instance.showPanel("Event_book");
            }
        }else if (name == "L2_2_bingli")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf)
            {

                showOBJ2 = gameSceneManager.instance.showPanel("Event_bingli");
            }
        
        }
        else if (name == "L2_2_xinfeng")
        {
            closePanel(showOBJ4);
            if (showOBJ4 == null || !showOBJ4.gameObject.activeSelf)
            {

                showOBJ4 = gameSceneManager.instance.showPanel("Event_xinfen");
            }
        }
    }
    /// <summary>
    /// Level 4 maps its three item names to slots 1 to 3.
    /// </summary>
    void doScene4Event(string name)
    {
        if (name == "L2_guanzi")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {

                showOBJ1 = gameSceneManager.instance.showPanel("Event_guanzi");
            }
        }
        else if (name == "L2_konggz")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf)
            {

                showOBJ2 = gameSceneManager.instance.showPanel("Event_konggz");
            }
        }
        else if (name == "L2_xinjian")
        {
            closePanel(showOBJ3);
            if (showOBJ3 == null || !showOBJ3.gameObject.activeSelf)
            {

                showOBJ3 = gameSceneManager.instance.showPanel("Event_xinjian");
            }
        }
    }
    /// <summary>
    /// Level 5 matches any name containing the key, and sends show on every selection as the zhi
    /// branch does.
    /// </summary>
    void doScene5Event(string name)
    {
        if (name.Contains("L5_suiTie"))
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {

                showOBJ1 = gameSceneManager.instance.showPanel("Event_tieSui");
            }
            showOBJ1.SendMessage("show");
        }
    }

    /// <summary>
    /// Level 6 maps its two item names to slots 1 and 2.
    /// </summary>
    void doScene6Event(string name)
    {
        if (name == "L6_suipian")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {

                showOBJ1 = gameSceneManager.instance.showPanel("Event_suizhi");
            }
        }
        else if (name == "L6_dianhuahaoma")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf)
            {

                showOBJ2 = gameSceneManager.instance.showPanel("Event_dianhuahaoma");
            }
        }
        
    }
}
