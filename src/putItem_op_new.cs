/*
 * Accepts a selected item whose name contains the useItems text and consumes it unless 不销毁道具 is
 * set. It then notifies the scene object, records the placement in the saved state, opens once and
 * ignores any later click.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;
using cn.sharesdk.unity3d;
/// <summary>
/// 必须放到对上去
/// </summary>
public class putItem_op_new : baseGuizi 
{
    Transform click_btn;
    [Tooltip("使用道具的名字")]
    public string useItems;
    [Tooltip("使用的道具所包含的字符串")]
    public string callUseItemMethod;
    public int itemCount;
    [Tooltip("使用道具后不销毁道具")]
    public bool 不销毁道具, isOver;

    void Start()
    {
        click_btn = transform.Find("click");
        NewEventInterface.AddOnEvent(click_btn, Click );
        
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
    /// <summary>
    /// This class has no clickEvent: clicks on anything other than the click child, or without a
    /// matching selection, do nothing.
    /// </summary>
    void Click(Transform tr)
    {
        if (isOver)
            return;
        if (tr == click_btn)
        {
            GameObject go = gameSceneManager.instance.GetSelectOBJ();
            // The test runs the other way from putItem_op: the item name must contain useItems, so
            // useItems "gem" accepts both "gem_red" and "gem_blue", and an empty useItems accepts
            // any item.
            if (go != null && go.name.Contains(useItems))
            {
                if (!GetCanOp())
                {
                    if (cantOPEvent != null)
                        cantOPEvent();
                    return;
                }
                audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
                // Here the item is consumed before the scene is notified, which is the opposite
                // order to the other variants; useItem renames the bag's slots, so the name is
                // read first.
                string itemName = go.name;
                if (不销毁道具 == false)
                {
                    gameSceneManager.instance.useItem(itemName, true);
                }
                if (callUseItemMethod != string.Empty)
                {
                    CallObj.gameObject.SendMessage(callUseItemMethod, itemName);
                }
                GameInfoDataManager.GetInstance().ChangePutItemState(itemName, CallObj.GetComponent<scenePanel_common>().Cur_scene, true);
                // There is no completion check here, so the first accepted item opens the target.
                onOpen();
                isOver = true;
            }

        }
    }

}
