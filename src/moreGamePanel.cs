/*
 * Lists other games in a scroll view. Awake pops the panel in, wires close through
 * NewEventInterface, sets the title and builds one cloned item per icon from MoreGameManager.
 * Clicking an item's image or its goto button opens the URL stored under that item's number.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class moreGamePanel : MonoBehaviour
{

    private Transform close_btn1;
    private Transform root;
    private Transform itemClone;
    private Transform Content;

    private Text TitleText;

    private string appl;

    void Awake()
    {
        itemClone = transform.Find("root/item");
        root = transform.Find("root");
        Content = root.Find("Scroll View/Viewport/Content");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        close_btn1 = transform.Find("root/close");
        TitleText = transform.Find("root/biaoti").GetComponent<Text>();
        NewEventInterface.AddOnEvent(close_btn1, new NewEventInterface.callBC(onClick), "onClick");

        TitleText.text = otherInfo.getInfo(12);
        initGameList();
    }

    void initGameList()
    {

        // The array orders the icon keys ascending: with keys 1, 2 and 3 its length is 5 and items
        // are made for 1, 2 and 3. Keys must lie between 1 and Count + 1; key 0 is skipped, and a
        // larger or negative key throws.
        int[] list = new int[MoreGameManager.GetInstance().iconInfo.Count + 2];
        foreach (int key in MoreGameManager.GetInstance().iconInfo.Keys)
        {
            list[key] = key;
        }

        for (int i = 0; i < list.Length; i++)
        {
            if (list[i] == 0)
                continue;
            
            Transform item = Instantiate(itemClone);
            item.Find("Image/goto/Text").GetComponent<Text>().text = otherInfo.getInfo(13);
            item.Find("Image").GetComponent<Image>().sprite = MoreGameManager.GetInstance().iconInfo[i];
            NewEventInterface.AddOnEvent(item.Find("Image"), new NewEventInterface.callBC(this.Click), "ButtononClick");
            NewEventInterface.AddOnEvent(item.Find("Image/goto"), new NewEventInterface.callBC(this.Click1), "ButtononClick");
            // The image is renamed to its key so the click handlers can look up the URL by name.
            item.Find("Image").name = i + string.Empty;
            item.gameObject.SetActive(true);
            item.SetParent(Content, false);
        }

        // The content width is 604 units per URL entry, so the scroll range follows urlList's
        // count, not the number of icons.
        Content.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(604 * (MoreGameManager.GetInstance().urlList.Count), Content.gameObject.GetComponent<RectTransform>().sizeDelta.y);

    }

    public void onClick(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == close_btn1)
        {
            root.DOScale(new Vector3(0, 0, 0), 0.4f).SetEase(Ease.InBack).OnKill(delegate()
                {
                    Destroy(this.gameObject);
                });
        }
    }

    void Click(Transform tr)
    {
        string url = MoreGameManager.GetInstance().urlList[tr.name];
        print(url);
        Application.OpenURL(url.Trim());


    }
    void Click1(Transform tr)
    {
        // The goto button sits under the image, so its parent's name holds the key.
        string url = MoreGameManager.GetInstance().urlList[tr.parent.name];
        print(url);
        Application.OpenURL(url.Trim());


    }
    void Update()
    {
        
    }
}
