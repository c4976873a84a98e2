/*
 * Shows an enlarged image of the selected item. At Start, if the selected object's name contains
 * "zhi", the sprite "item/<name>" is loaded from Resources into the child "image". The return
 * button stays hidden until the open scale animation ends. Clicking it shrinks the image and then
 * returns to the previous panel.
 */
using UnityEngine;
using System.Linq;
using DG.Tweening;
using UnityEngine.UI;
/**
 * UIroot panel
 * 物品放置到面板后显示
 * **/

public class common_show_zhi : MonoBehaviour {
    private Transform btn_return;
    private Transform image;

    private bool isInit;

    // Use this for initialization
    void Start() {
        btn_return = transform.Find("return");
        btn_return.gameObject.SetActive(false);

        image = transform.Find("image");

        show();

        EventInterface.AddOnEvent(btn_return.gameObject, this.gameObject, "Click", "onClick");

    }

    void OnEnable() {
        // OnEnable can run before Start, so the children are looked up here if they have not been
        // found yet.
        if (!isInit) {
            transform.GetComponent<Image>().DOFade(0.7f, 0);

            if (image == null) {
                image = transform.Find("image");
                btn_return = transform.Find("return");
            }

            image.localScale = Vector3.zero;
        }

        // The return button appears only when the scale tween finishes or is killed.
        image.DOScale(new Vector3(1, 1, 1), GameManager.sceneAnimTime)
            .SetEase(Ease.OutBack).OnKill(()=> {
                btn_return.gameObject.SetActive(true);
             });
        
    }
    public void show() {
        GameObject go = gameSceneManager.instance.GetSelectOBJ();

        // Any other selection, or no selection at all, leaves the image unchanged; a missing
        // sprite logs a message and also leaves it unchanged.
        if (go != null && go.name.Contains("zhi")) {
            Sprite sp = Resources.Load("item/" + go.name, typeof(Sprite)) as Sprite;
            if (sp == null) {
                print("没有找到资源" + go.name);
                return;
            }
            image = transform.Find("image");
            image.GetComponent<Image>().sprite = sp;
            image.GetComponent<Image>().SetNativeSize();


        }

    }
    public void Click(GameObject go) {
        Transform tr = go.transform;
        if (tr == btn_return) {
            btn_return.gameObject.SetActive(false);

            audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

            // The previous panel is restored only after the shrink tween ends.
            image.DOScale(new Vector3(0, 0, 0), 0.2f).SetEase(Ease.InBack).OnKill(over);
        }
    }

    private void over() {
        gameSceneManager.instance.lastPanel(false);
    }

}
