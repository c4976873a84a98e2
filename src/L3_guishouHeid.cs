/*
 * Hides the "mask" child on each enable once the "scene1" panel has reached isOver3, caching that
 * panel after its first successful lookup.
 */
using UnityEngine;
using DG.Tweening;


public class L3_guishouHeid : MonoBehaviour
{

    Transform CallObj;
    // Use this for initialization
    void OnEnable()
    {
        if (CallObj == null)
        {
            CallObj = PanelManager.GetInstance().GetPanel("scene1");
        }

        if (CallObj == null)
        {
            print("没有找到需要调用的物体");
            return;
        }

        if (CallObj.GetComponent<scenePanel_common>().isOver3)
        {
            // The mask is never switched back on here.
            transform.Find("mask").gameObject.SetActive(false);
        }

    }
    // Update is called once per frame
    void Update()
    {

    }
}
