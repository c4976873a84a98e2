using UnityEngine;


public class L3_s4_manager : MonoBehaviour
{

    // Use this for initialization
    void OnEnable()
    {
        var ui = PanelManager.GetInstance().GetPanel("scene1");
        if (ui == null)
        {
            print("没有找到需要调用的物体");
            return ;
        }


        if (ui.GetComponent<scenePanel_common>().isOver11)
        {
            transform.Find("dontLook").gameObject.SetActive(true);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
