/*
 * On each enable, reads the "scene1" panel's progress flags: isOver2 switches on "show/1", and
 * isOver3 switches on "show/2" and "btn_3". Both can be on at once.
 */
using UnityEngine;

public class scene2Event : MonoBehaviour {
    private GameObject CallObj;
	// Use this for initialization
	void Start () {
	
	}
    void OnEnable()
    {

        // The panel is looked up once and cached for later enables.
        if (CallObj == null)
        {
            CallObj = PanelManager.GetInstance().GetPanel("scene1").gameObject;
        }

        if (CallObj == null)
        {
            print("没有找到需要调用的物体");
            return;
        }

        if (CallObj.GetComponent<scenePanel_common>().isOver2)
        {
            transform.Find("show/1").gameObject.SetActive(true);
        }

        if (CallObj.GetComponent<scenePanel_common>().isOver3)
        {
            transform.Find("show/2").gameObject.SetActive(true);
            transform.Find("btn_3").gameObject.SetActive(true);

        }
    }
	// Update is called once per frame
	void Update () {
	
	}
}
