/*
 * Accepts any one of three configured items on a single click target and opens with settings tied
 * to the item that was used. Start only wires the click button. Click needs an exact name match
 * with useItem1, useItem2 or useItem3 and records the placement for the current scene. It then
 * copies that item's numbered group of strings, object and path into the inherited fields and
 * consumes the item unless 不销毁道具 is set. Finally it calls onOpen and sets isOver, so every later
 * click returns at once.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;
/// <summary>
/// 存放道具不销毁，直接打开动画，关闭动画
/// </summary>
public class putItem_op_3 : baseGuizi
{
    Transform click_btn;
    /// <summary>
    /// Each numbered group of fields, from guizi strings through CloseOpenOBJ to GuiziPath, belongs
    /// to the useItem field with the same number.
    /// </summary>
    public string Overed_Dont_Open_guizi1;
    public string  Overed_Open_guizi1;
    public string Overed_Dont_Open_guizi2;
    public string Overed_Open_guizi2;
    public string Overed_Dont_Open_guizi3;
    public string Overed_Open_guizi3;
    public GameObject CloseOpenOBJ1;
    public GameObject CloseOpenOBJ2;
    public GameObject CloseOpenOBJ3;
    public string GuiziPath1;
    public string GuiziPath2;
    public string GuiziPath3;
    [Tooltip("使用道具的名字")]
    public string useItem1;
    [Tooltip("使用道具的名字")]
    public string useItem2;
    [Tooltip("使用道具的名字")]
    public string useItem3;
    [Tooltip("使用的道具所包含的字符串")]
    public string callUseItemMethod;
    [Tooltip("使用道具后不销毁道具")]
    public bool 不销毁道具, isOver;
    void Start()
    {
        click_btn = transform.Find("click");
        NewEventInterface.AddOnEvent(click_btn, Click);
    }
    bool canUseItem()
    {
        Transform tr = PanelManager.GetInstance().GetPanel(checkTrans1);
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
            if (go != null)
            {
                // Names are compared exactly here, not by substring, so "key" does not match a
                // useItem1 of "keyRing".
                if((useItem1==go.name)||( useItem2 == go.name)||(useItem3==go.name))
                {
                    if (!GetCanOp())
                    {
                        if (cantOPEvent != null)
                            cantOPEvent();
                        return;
                    }
                    audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
                    if (callUseItemMethod != string.Empty)
                    {
                        CallObj.gameObject.SendMessage(callUseItemMethod, go.name);
                    }
                    GameInfoDataManager.GetInstance().ChangePutItemState(go.name, CallObj.GetComponent<scenePanel_common>().Cur_scene, true);
                    // The inherited fields are set before onOpen is called below, so the matching
                    // group is in place when it runs; if useItem1 and useItem2 are both "key",
                    // group 1 is always the one chosen.
                    if (go.name == useItem1)
                    {
                        Overed_Dont_Open_guizi = Overed_Dont_Open_guizi1;
                        Overed_Open_guizi     = Overed_Open_guizi1;

                        完成后要打开的OBJ = CloseOpenOBJ1;
                        guiziPath = GuiziPath1;
                    }
                    else if (go.name == useItem2)
                    {
                        Overed_Dont_Open_guizi = Overed_Dont_Open_guizi2;
                        Overed_Open_guizi = Overed_Open_guizi2;

                        完成后要打开的OBJ = CloseOpenOBJ2;
                        guiziPath = GuiziPath2;
                    }
                    else if (go.name == useItem3)
                    {
                        Overed_Dont_Open_guizi = Overed_Dont_Open_guizi3;
                        Overed_Open_guizi = Overed_Open_guizi3;
                        
                        完成后要打开的OBJ = CloseOpenOBJ3;
                        guiziPath = GuiziPath3;
                    }
                    // Consuming the item comes after SendMessage and ChangePutItemState, so both
                    // of those still get go.name.
                    if (不销毁道具 == false)
                    {
                        gameSceneManager.instance.useItem(go.name, true);
                    }
                    // onOpen runs at once with no timer or animation, and isOver then blocks every
                    // later click, including clicks that would otherwise reach clickEvent.
                    onOpen();
                    isOver = true;
                }
                else
                {
                    // A selected item that matches none of the three names is treated like an
                    // empty selection and goes to clickEvent.
                    if (clickEvent != null)
                        clickEvent();
                }
            }
            else
            {
                if (clickEvent != null)
                    clickEvent();
            }

        }
    }
    void over(int ID, object obj)
    {
        onOpen();
        isOver = true;
    }
    public event EventHandler clickEvent;

}
