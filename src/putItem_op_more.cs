/*
 * Two-item form of the single-target flow. Click accepts the selected item only when its name
 * equals useItem1 or useItem2, and records it as put in the current scene. It then loads that
 * item's group of strings, object and path into the inherited fields, consumes the item unless
 * 不销毁道具 is set, and opens at once. isOver then stops any later click from being handled.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;
/// <summary>
/// 存放道具不销毁，直接打开动画，关闭动画
/// </summary>
public class putItem_op_more : baseGuizi
{
    Transform click_btn;
    /// <summary>
    /// Fields that end in 1 go with useItem1, and fields that end in 2 go with useItem2.
    /// </summary>
    public string Overed_Dont_Open_guizi1;
    public string  Overed_Open_guizi1;
    public string Overed_Dont_Open_guizi2;
    public string Overed_Open_guizi2;
    public GameObject CloseOpenOBJ1;
    public GameObject CloseOpenOBJ2;
    public string GuiziPath1;
    public string GuiziPath2;
    [Tooltip("使用道具的名字")]
    public string useItem1;
    [Tooltip("使用道具的名字")]
    public string useItem2;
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
                // If the two names are equal, the branch below always picks group 1.
                if((useItem1==go.name)||( useItem2 == go.name))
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
                    // These are assigned before onOpen below, so the chosen group's settings are
                    // in place when it runs.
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
                    // Consuming comes after the scene message and the state change, so both still
                    // get the item's name.
                    if (不销毁道具 == false)
                    {
                        gameSceneManager.instance.useItem(go.name, true);
                    }
                    onOpen();
                    isOver = true;
                }
                else
                {
                    // A non-matching item goes to clickEvent, the same as clicking with nothing
                    // selected.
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
