/*
 * Lets the player drop a selected bag item onto a click target, showing the child under itemRoot
 * that has the item's name. Start re-shows children already recorded as placed in the current
 * scene. Click checks the selection against the comma list in useItems, records the placement and
 * consumes the item unless 不销毁道具 is set. Once every child of itemRoot is active, it calls onOpen,
 * either at once or after a 0.5 second timer when animPut is set.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;
using cn.sharesdk.unity3d;
using DG.Tweening.Plugins.Options;
public class putItem_op : baseGuizi 
{
    /// <summary>
    /// Children of itemRoot must be named exactly like the items in useItems, because both Start
    /// and Click look them up by item name.
    /// </summary>
    Transform click_btn;Transform itemRoot;
    [Tooltip("使用道具的名字")]
    public string useItems;
    [Tooltip("使用的道具所包含的字符串")]
    public string callUseItemMethod;
    [Tooltip("使用道具后不销毁道具")]
    public bool 不销毁道具, isOver;

    public bool animPut;
    void Start()
    {
        itemRoot = transform.Find("itemRoot");
        click_btn = transform.Find("click");
        NewEventInterface.AddOnEvent(click_btn, Click );
        GetOBJ();
        if (CallObj == null)
        {
            Debug.LogWarning("请添加场景");
            return;
        }
        // Splitting "a,,b" gives an empty entry, which the check below skips; every other entry
        // needs a child with the same name under itemRoot.
        string[] items = useItems.Split(',');
        for (int i = 0; i < items.Length; i++)
        {
            if(items[i]!=string.Empty)
                if (GameInfoDataManager.GetInstance().GetPutItemState(items[i], CallObj.GetComponent<scenePanel_common>().Cur_scene))
                    itemRoot.Find(items[i]).gameObject.SetActive(true);
        }
    }
    bool canUseItem()
    {
        Transform tr=  PanelManager.GetInstance().GetPanel(checkTrans1);
        if (getbool(tr, checkbool1))
        {
            return false;
        }
        return true;
    }
    public delegate void EventHandler();
    public event EventHandler cantOPEvent;
    void Click(Transform tr)
    {
        if (isOver)
            return;
        if (tr == click_btn)
        {
            GameObject go = gameSceneManager.instance.GetSelectOBJ();
            // This is a substring test on the whole useItems text, so with useItems "key,keyRing"
            // a selected item named "key" passes; the exact child lookup below then needs a child
            // named key.
            if (go != null && useItems.Contains(go.name))
            {
                if (!GetCanOp())
                {
                    if (cantOPEvent != null)
                        cantOPEvent();
                    return;
                }
                audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
                itemRoot.Find(go.name).gameObject.SetActive(true);
                if(animPut&&itemRoot.Find(go.name).GetComponent<Image>()!=null)
                {
                    // The zero-duration tweens set alpha and scale to 0 first, so the 0.3 second
                    // fade and the OutBack scale both start from invisible.
                    itemRoot.Find(go.name).GetComponent<Image>().DOFade(0, 0);
                    itemRoot.Find(go.name).DOScale(0, 0);
                    itemRoot.Find(go.name).DOScale(1, 0.3f).SetEase(     Ease.OutBack );
                    itemRoot.Find(go.name).GetComponent<Image>().DOFade(1, 0.3f);
                }
                if (callUseItemMethod != string.Empty)
                {
                   CallObj.gameObject.SendMessage(callUseItemMethod, go.name);
                }
                if(CallObj==null&&CallObjName!=string.Empty)
                {
                    Debug.LogWarning("请添加场景");
                    return;
                }
                GameInfoDataManager.GetInstance().ChangePutItemState(go.name, CallObj.GetComponent < scenePanel_common >().Cur_scene, true);
                // Completion needs every child of itemRoot to be active, so with three children
                // only the placement that activates the last one opens the target.
                if(checkIsOk())
                {
                    if(animPut)
                    {
                        // The 0.5 second delay outlasts the 0.3 second put animation; over then
                        // calls onOpen and sets isOver.
                        timerManager.GetInstance().addTimer(0.5f, over);
                    }else
                    {
                        onOpen();
                        isOver = true;
                    }
                }
                if (不销毁道具 == false)
                {
                    gameSceneManager.instance.useItem(go.name, true);
                }


            }
            else
            {
                // A click with no selection, or with an item that is not in useItems, is handed to
                // clickEvent listeners instead.
                if (clickEvent != null)
                    clickEvent();
            }

        }
    }
    void over(int ID,object obj )
    {
        onOpen();
        isOver = true;
    }
    /// <summary>
    /// With no children under itemRoot the loop never runs and the result is true.
    /// </summary>
    bool checkIsOk()
    {
        for (int i=0;i<itemRoot.childCount;i++)
        {
            if (!itemRoot.GetChild(i).gameObject.activeSelf)
                return false;
        }
        return true;
    }
    public event EventHandler clickEvent;
  

}
