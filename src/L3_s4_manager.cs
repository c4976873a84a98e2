using UnityEngine;


public class L3_s4_manager : MonoBehaviour
{

    // Use this for initialization
    void OnEnable()
    {
        var scene1 = PanelManager.GetInstance().GetPanel("scene1");
        if (scene1 == null)
        {
            print("没有找到需要调用的物体");
            return ;
        }


        if (scene1.GetComponent<scenePanel_common>().isOver11)
        {
            transform.Find("dontLook").gameObject.SetActive(true);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
