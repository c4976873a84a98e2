/*
 * Base component for the game's puzzle and cabinet panels: it finds a target object, can gate an
 * action on progress flags read from other panels, and applies a configured set of results once
 * the action succeeds. CallObj is looked up by name, either scene-wide or through PanelManager,
 * and Update keeps retrying the lookup until it is found. GetCanOp reads up to four panel/flag
 * pairs through getbool. Subclasses call onOpen when solved, which runs OtherCheck after a 0.1
 * second timer. OtherCheck then toggles objects, records state in GameInfoDataManager, messages
 * CallObj, grants or consumes items, updates the scene's open lists, may schedule an auto close,
 * and finally raises OverEvent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class baseGuizi : MonoBehaviour {
    //操作柜子主体 可以没有
    [Tooltip("保存柜子打开与否的关键词")]
    public string GuiziName;
    /// <summary>
    /// Name of the target object; an empty string means there is no target, and customPath decides
    /// how the name is resolved.
    /// </summary>
    public string CallObjName;
    public string CallOverMethod;//被调用后需要操作的方法名，没有为空
    /// <summary>
    /// A nonzero value is sent to CallObj as the argument of a ChangeValueToFlase message in
    /// OtherCheck.
    /// </summary>
    public int CallOverChange_flase_value_index;//被调用后修改的值,0为不改
    /// <summary>
    /// True resolves CallObjName with GameObject.Find across the scene; false asks PanelManager for
    /// a panel with that name.
    /// </summary>
    public bool customPath;

    /// <summary>
    /// Filled by GetOBJ and stays null until the lookup succeeds; OtherCheck uses it for every
    /// message, path and scene step.
    /// </summary>
    protected GameObject CallObj;

    [Tooltip("该操作完成后是否隐藏这个Gameobject")]
    public bool 完成后是否隐藏自己;

    [Tooltip("该操作完成后需要显示的GameObject")]
    public GameObject 完成后要打开的OBJ;

    [Tooltip("该操作完成后需要显示的GameObject")]
    public GameObject 完成后要打开的OBJ2;
  
    [Tooltip("该操作完成后需要显示的GameObject")]
    public GameObject 完成后要关闭的OBJ;

    /// <summary>
    /// OtherCheck reads playAudio and openVoice from the baseGuizi on the object it opens, not from
    /// itself: an empty openVoice plays "music/guizi", otherwise "music/" followed by openVoice.
    /// </summary>
    public bool playAudio;
    public string openVoice;

    //柜子是否能打开
    public bool isCheck;
    /// <summary>
    /// checkTrans1..4 are panel names paired by number with checkbool1..4; an empty panel name
    /// makes that pair count as passed.
    /// </summary>
    public string checkTrans1;
    public string checkTrans2;
    public string checkTrans3;
    public string checkTrans4;

    /// <summary>
    /// Each checkbool must be one of the keys handled in getbool; any other value makes its check
    /// fail.
    /// </summary>
    public string checkbool1;
    public string checkbool2;
    public string checkbool3;
    public string checkbool4;
    //操作通过后增加的道具
    public string overGetItemName;
    /// <summary>
    /// Passed to gameSceneManager.useItem with true once the action completes.
    /// </summary>
    public string overDesotryItemName;

    /// <summary>
    /// Passed as the third argument of gameSceneManager.getItem together with overGetItemName.
    /// </summary>
    public bool GetItemDontDestory;

    //柜子需要打开的物体
    public string guiziPath;

    //柜子需要隐藏的物体
    public string Over_close_guiziPath;

    /// <summary>
    /// Set true when another baseGuizi opens this object through OtherCheck, and set false when
    /// that object closes it or when this object hides itself.
    /// </summary>
    [Tooltip("保存操作步骤的打开与否的关键字")]
    public string saveOpenInfoKey;
    public bool DefaultValue;

    //游戏结束后显示的物体
    public string Overed_Dont_Open_guizi;
    public string Overed_Open_guizi;

    //需要隐藏得mask name 
    public string 需要隐藏的遮挡物;

    //操作结束后是否自动关闭 
    public bool  over_Aoto_close;
    /// <summary>
    /// A value of 0 is replaced with 0.3 seconds the first time auto close runs; the field keeps
    /// that new value afterwards.
    /// </summary>
    public float over_Aoto_time;

    private static Dictionary<string, int> cb;

    public delegate void EventHandler();
    /// <summary>
    /// Raised at the very end of OtherCheck, after all other steps; it is skipped when OtherCheck
    /// returns early because CallObj could not be found.
    /// </summary>
    public event EventHandler OverEvent;

    /// <summary>
    /// Resolving the target in Awake makes it available before any Start or click handler runs, in
    /// cases where the target already exists at that point.
    /// </summary>
    void Awake() {
        GetOBJ();
    }


    /****************************/
    public void GetOBJ() {
        if (CallObjName != string.Empty) {
            if (customPath) {
                CallObj = GameObject.Find(CallObjName);
            } else {
                // PanelManager returns a Transform, so the GameObject is taken from it; if the
                // panel is not open, the lookup gives null and CallObj stays null.
                var node= PanelManager.GetInstance().GetPanel(CallObjName);

                if (node != null) {
                    CallObj = node.gameObject;
                }
            }

            // A failed lookup only logs a message; Update and OtherCheck try again later.
            if (CallObj == null) {
                print("没有找到需要调用的物体");
            }

        }

        if (isCheck && CallObjName == string.Empty) {
            print("请添加需要校验的物体--" + transform.name);
        }
    }

    /// <summary>
    /// Retries the lookup every frame while a target name is set but unresolved, so a panel opened
    /// later is picked up.
    /// </summary>
    void Update() {
        if (CallObjName != string.Empty && CallObj == null) {
            GetOBJ();
        }
    }

    /**
     * 操作是否可以执行
     * */
    public bool GetCanOp() {
        // With isCheck off, the action is always allowed.
        if (!isCheck) {
            return true;
        } else {
            bool passed1;
            // Example: only checkTrans1 = "A" with checkbool1 = "isOver2" is set; passes 2 to 4
            // default to true, so the result is just panel A's GetOver2().
            if (checkTrans1 != string.Empty) {
                Transform panel1 = PanelManager.GetInstance().GetPanel(checkTrans1);
                passed1 = getbool(panel1, checkbool1);
            }else {
                passed1 = true;
            }

            bool passed2;
            if (checkTrans2 != string.Empty) {
                Transform panel2 = PanelManager.GetInstance().GetPanel(checkTrans2);
                passed2 = getbool(panel2, checkbool2);
            }else {
                passed2 = true;
            }


            bool passed3;
            if (checkTrans3 != string.Empty) {
                Transform panel3 = PanelManager.GetInstance().GetPanel(checkTrans3);
                passed3 = getbool(panel3, checkbool3);
            } else {
                passed3 = true;
            }


            bool passed4;
            if (checkTrans4 != string.Empty) {
                Transform panel4=PanelManager.GetInstance().GetPanel(checkTrans4);
                passed4 = getbool(panel4, checkbool4);
            } else {
                passed4 = true;
            }


            // All four pairs must pass; a single false blocks the action.
            if (passed1 && passed2 && passed3 && passed4) {
                return true;
            } else {
                return false;
            }
        }
    }

    /// <summary>
    /// A null panel, meaning the named panel is not open, returns false and logs a message.
    /// </summary>
    public bool getbool(Transform tr, string value) {

        if (tr == null) {
            print("未赋值！或还没有打开相应scene");
            return false;
        }




        // Each key calls the matching getter on the panel's scenePanel_common; keys not listed,
        // such as isOver7, fall through to false.
        switch (value) {
            case "isOver1":
                return tr.GetComponent<scenePanel_common>().GetOver1();

            case "isOver2":
                return tr.GetComponent<scenePanel_common>().GetOver2();
            case "isOver3":
                return tr.GetComponent<scenePanel_common>().GetOver3();
            case "isOver4":
                return tr.GetComponent<scenePanel_common>().GetOver4();
            case "isOver5":
                return tr.GetComponent<scenePanel_common>().GetOver5();
            case "isOver6":
                return tr.GetComponent<scenePanel_common>().GetOver6();
            case "isOver10":
                return tr.GetComponent<scenePanel_common>().GetOver10();
            case "isOver11":
                return tr.GetComponent<scenePanel_common>().GetOver11();
            case "isOver12":
                return tr.GetComponent<scenePanel_common>().GetOver12();
            case "isOver13":
                return tr.GetComponent<scenePanel_common>().GetOver13();
            case "isOver14":
                return tr.GetComponent<scenePanel_common>().GetOver14();
            case "isOver15":
                return tr.GetComponent<scenePanel_common>().GetOver15();
            case "isOver16":
                return tr.GetComponent<scenePanel_common>().GetOver16();
            case "isOver17":
                return tr.GetComponent<scenePanel_common>().GetOver17();
            case "isOver18":
                return tr.GetComponent<scenePanel_common>().GetOver18();
            case "isOver19":
                return tr.GetComponent<scenePanel_common>().GetOver19();
            case "isOver20":
                return tr.GetComponent<scenePanel_common>().GetOver20();
            case "isOver21":
                return tr.GetComponent<scenePanel_common>().GetOver21();

            case "eventOver1":
                return tr.GetComponent<scenePanel_common>().GetOverEvent1();
            case "eventOver2":
                return tr.GetComponent<scenePanel_common>().GetOverEvent2();
            case "eventOver3":
                return tr.GetComponent<scenePanel_common>().GetOverEvent3();
            case "eventOver4":
                return tr.GetComponent<scenePanel_common>().GetOverEvent4();
            case "eventOver5":
                return tr.GetComponent<scenePanel_common>().GetOverEvent5();

            default:
                return false;
        }
    }

    ///
    private void open_(int id, object obj) {
        // Timer callback shape (id, payload); both arguments are ignored.
        OtherCheck();
    }

    /// <summary>
    /// Runs OtherCheck 0.1 seconds later instead of immediately, so a caller can set its own flags
    /// right after calling onOpen (change_color_9gge sets isPass this way) and they are already set
    /// when OtherCheck runs.
    /// </summary>
    public void onOpen() {
        timerManager.GetInstance().addTimer(.1f, open_);
    }

    /// <summary>
    /// Order matters: objects to open, then the object to close, then self-hide all run before
    /// CallObj is required; if CallObj still cannot be found, every later step, including
    /// OverEvent, is skipped.
    /// </summary>
    public void OtherCheck() {
        if (完成后要打开的OBJ != null) {
            完成后要打开的OBJ.gameObject.SetActive(true);

            // The keys come from the opened object's own baseGuizi, so it is that object's
            // GuiziName and saveOpenInfoKey that get marked true, not this component's.
            string saveKey_GuiziName = string.Empty;
            string saveKey_openKeyInfo = string.Empty;

            if (完成后要打开的OBJ.GetComponent<baseGuizi>() != null) {
                saveKey_GuiziName = 完成后要打开的OBJ.GetComponent<baseGuizi>().GuiziName;
                saveKey_openKeyInfo = 完成后要打开的OBJ.GetComponent<baseGuizi>().saveOpenInfoKey;

                if (完成后要打开的OBJ.GetComponent<baseGuizi>().playAudio) {
                    if (完成后要打开的OBJ.GetComponent<baseGuizi>().openVoice == string.Empty) {
                        audioManager.GetInstance().PlaySoundEffect("music/guizi");
                    } else {
                        audioManager.GetInstance().PlaySoundEffect("music/" + 完成后要打开的OBJ.GetComponent<baseGuizi>().openVoice);
                    }

                }

            }

            // The GuiziName state is saved against CallObj's scene, so it is skipped while CallObj
            // is not resolved; the other completion steps still run.
            if (saveKey_GuiziName != string.Empty && CallObj != null) {                
                GameInfoDataManager.GetInstance().ChangeGuiZiState(saveKey_GuiziName, CallObj.GetComponent<scenePanel_common>().Cur_scene, true);
            }

            if (saveKey_openKeyInfo != string.Empty) {
                GameInfoDataManager.GetInstance().ChangeOPState(saveKey_openKeyInfo, true);
            }
        }

        // The same steps as for 完成后要打开的OBJ, applied to the second object.
        if (完成后要打开的OBJ2 != null) {
            完成后要打开的OBJ2.gameObject.SetActive(true);

            string saveKey_GuiziName2 = string.Empty;
            string saveKey_openKeyInfo2 = string.Empty;

            if (完成后要打开的OBJ2.GetComponent<baseGuizi>() != null) {
                saveKey_GuiziName2 = 完成后要打开的OBJ2.GetComponent<baseGuizi>().GuiziName;
                saveKey_openKeyInfo2 = 完成后要打开的OBJ2.GetComponent<baseGuizi>().saveOpenInfoKey;

                if (完成后要打开的OBJ2.GetComponent<baseGuizi>().playAudio) {
                    if (完成后要打开的OBJ2.GetComponent<baseGuizi>().openVoice == string.Empty) {
                        audioManager.GetInstance().PlaySoundEffect("music/guizi");
                    } else {
                        audioManager.GetInstance().PlaySoundEffect("music/" + 完成后要打开的OBJ2.GetComponent<baseGuizi>().openVoice);
                    }

                }
            }

          
                if (saveKey_GuiziName2 != string.Empty && CallObj != null) {                   
                        GameInfoDataManager.GetInstance().ChangeGuiZiState(saveKey_GuiziName2, CallObj.GetComponent<scenePanel_common>().Cur_scene, true);                
                }

                if (saveKey_openKeyInfo2 != string.Empty) {
                    GameInfoDataManager.GetInstance().ChangeOPState(saveKey_openKeyInfo2, true);
                }           
        }

        // For the closed object, only its saveOpenInfoKey is saved as false; its GuiziName state
        // is left unchanged.
        if (完成后要关闭的OBJ != null) {

            string saveKey_openKeyInfo = string.Empty;

            if (完成后要关闭的OBJ.GetComponent<baseGuizi>() != null) {
                saveKey_openKeyInfo = 完成后要关闭的OBJ.GetComponent<baseGuizi>().saveOpenInfoKey;
            }
            if (saveKey_openKeyInfo != string.Empty) {
                GameInfoDataManager.GetInstance().ChangeOPState(saveKey_openKeyInfo, false);
            }
            完成后要关闭的OBJ.gameObject.SetActive(false);
        }

        // Deactivating this object does not stop the running method, so the remaining steps below
        // still execute.
        if (完成后是否隐藏自己) {
            this.gameObject.SetActive(false);

            if (saveOpenInfoKey != string.Empty) {
                GameInfoDataManager.GetInstance().ChangeOPState(saveOpenInfoKey, false);
            }
        }

        // A last lookup attempt; if it fails, the method returns here.
        if (CallObjName != string.Empty && CallObj == null) {
            GetOBJ();
            if (CallObj == null) {
                print("CallOb 为空---" + CallObjName);
                return;
            }
        }

        if (CallOverMethod != string.Empty) {
            // SendMessage uses the default options, so Unity reports an error when no component on
            // CallObj has a method with this name.
            CallObj.SendMessage(CallOverMethod);
        }

        // The index is passed as an int argument to the receiver's ChangeValueToFlase.
        if (CallOverChange_flase_value_index != 0) {
            CallObj.SendMessage("ChangeValueToFlase", CallOverChange_flase_value_index);
        }

        // guiziPath is a child path under CallObj; the child is shown and GuiziName is saved as
        // open for CallObj's Cur_scene.
        if (guiziPath != string.Empty) {
            Transform tempT1 = CallObj.transform.Find(guiziPath);
            if (tempT1 != null) {
                tempT1.gameObject.SetActive(true);
                if (GuiziName != null) {
                    GameInfoDataManager.GetInstance().ChangeGuiZiState(GuiziName, CallObj.GetComponent<scenePanel_common>().Cur_scene, true);
                }
            } else {
                print("请添加柜子物体--" + guiziPath);
            }
        }


        // Runs after the guiziPath step, so if both paths are set, GuiziName ends up saved as
        // false (closed).
        if (Over_close_guiziPath != string.Empty) {
            Transform tempT1 = CallObj.transform.Find(Over_close_guiziPath);
            if (tempT1 != null) {
                tempT1.gameObject.SetActive(false);
                if (GuiziName != null) {
                    GameInfoDataManager.GetInstance().ChangeGuiZiState(GuiziName, CallObj.GetComponent<scenePanel_common>().Cur_scene, false);
                }
            } else {
                print("请添加柜子物体--" + Over_close_guiziPath);
            }
        }

        // The first argument to getItem is passed as null.
        if (overGetItemName != string.Empty) {
            gameSceneManager.instance.getItem(null, overGetItemName,GetItemDontDestory);
        }

        if (overDesotryItemName != string.Empty) {
            gameSceneManager.instance.useItem(overDesotryItemName, true);
        }

        // A filled mask name makes the scene hide that mask, then saves it as not openable.
        if (需要隐藏的遮挡物 != string.Empty) {
            if (CallObj != null && CallObj.GetComponent<scenePanel_common>() != null) {
                CallObj.GetComponent<scenePanel_common>().changeDontOpenGuizi(需要隐藏的遮挡物);
                GameInfoDataManager.GetInstance().addDontCanOpenName(需要隐藏的遮挡物, CallObj.GetComponent<scenePanel_common>().Cur_scene);
            } else {
               print("需要隐藏的遮挡物---CallObj 为空 或 调用的物体不是主场景！！");
            }

           
        }

        // The name is both applied to the live scene panel and saved in the can-open list for that
        // scene's Cur_scene.
        if (Overed_Open_guizi != string.Empty) {
            if (CallObj != null && CallObj.GetComponent<scenePanel_common>() != null) {
                CallObj.GetComponent<scenePanel_common>().changeOpenGuizi(Overed_Open_guizi);
                GameInfoDataManager.GetInstance().addCanOpenName(Overed_Open_guizi, CallObj.GetComponent<scenePanel_common>().Cur_scene);
            } else {
                print("Overed_Open_guizi---CallObj 为空 或 调用的物体不是主场景！！");
            }
        }
        if (Overed_Dont_Open_guizi != string.Empty) {
            if (CallObj != null && CallObj.GetComponent<scenePanel_common>() != null) {
                CallObj.GetComponent<scenePanel_common>().changeDontOpenGuizi(Overed_Dont_Open_guizi);
                GameInfoDataManager.GetInstance().addDontCanOpenName(Overed_Dont_Open_guizi, CallObj.GetComponent<scenePanel_common>().Cur_scene);
            } else {
                print("Overed_Dont_Open_guizi---CallObj 为空 或 调用的物体不是主场景！！");
            }
        }

        if (over_Aoto_close) {
            if (over_Aoto_time == 0) {
                over_Aoto_time = 0.3f;
            }

            // This object's Transform is passed as the timer payload so that aotoClose can walk up
            // to the containing panel.
            timerManager.GetInstance().addTimer(over_Aoto_time, aotoClose, this.transform);
        }

        
        //***********委托调用
        if (OverEvent != null) {
            OverEvent();
        }

    }


    private void addItem(int id, object obj) {
        gameSceneManager.instance.useItem(overDesotryItemName, true);
    }

    /// <summary>
    /// A null payload is ignored; otherwise the payload must be a Transform with a parent.
    /// </summary>
    private void aotoClose(int id, object obj) {
        if (obj == null) {
            return;
        }

        Transform tr = (Transform)obj;

        // A guiziContl on the parent is preferred; if the parent has none, an Event_guiziContl is
        // looked for on the grandparent.
        guiziContl contl = tr.parent.GetComponent<guiziContl>();
        if (contl != null) {
            // An inactive container means the panel is already closed, so no click is simulated.
            if (!tr.parent.gameObject.activeSelf) {
                return;
            }
            Transform returnBtn = tr.parent.Find("return");
            // Closing goes through the container's own click handler on its "return" child, the
            // same path as the player pressing return.
            contl.Click(returnBtn);

        } else {
            Event_guiziContl eventContl = tr.parent.parent.GetComponent<Event_guiziContl>();
            if (eventContl != null) {
                if (!tr.parent.parent.gameObject.activeSelf) {
                    return;
                }
                Transform eventReturnBtn = tr.parent.parent.Find("return");
                eventContl.Click(eventReturnBtn);
            }


        }

    }

}
