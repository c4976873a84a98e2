/*
 * On each enable, if the "scene2" panel has reached isOver3, marks this panel's entry "21" as
 * openable and records it with GameInfoDataManager under Cur_scene.
 */
using UnityEngine;
using DG.Tweening;

public class L2_openDoor : MonoBehaviour
{
    private Transform CallObj;
    // Use this for initialization
    void OnEnable()
    {
        // The panel is cached after the first successful lookup, and a failed lookup is retried on
        // the next enable.
        if (CallObj == null)
        {
            CallObj = PanelManager.GetInstance().GetPanel("scene2");
        }

        if (CallObj == null)
        {
            print("没有找到需要调用的物体");
            return;
        }

        if (CallObj.GetComponent<scenePanel_common>().isOver3)
        {
            transform.GetComponent<scenePanel_common>().Over21();
            transform.GetComponent<scenePanel_common>().changeOpenGuizi(21 + string.Empty);//标识桌子可以被打开了
            GameInfoDataManager.GetInstance().addCanOpenName(21 + string.Empty, transform.GetComponent<scenePanel_common>().Cur_scene);
        }

    }
    // Update is called once per frame
    void Update()
    {

    }
}
