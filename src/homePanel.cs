using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The home view: coins (the free coins panel), start (the saved level), about and more games.
/// </summary>
public class homePanel : MonoBehaviour
{
    public static bool isOpen;
    public static homePanel instance;

    private Transform start_btn;
    private Transform about_btn;
    private Transform moreGame_btn;
    private Transform gold_btn;

    void Awake()
    {
        instance = this;
        start_btn = transform.Find("start");
        about_btn = transform.Find("about");
        moreGame_btn = transform.Find("moreGame");
        gold_btn = transform.Find("gold");
        NewEventInterface.AddOnEvent(start_btn, Click, "onClick");
        NewEventInterface.AddOnEvent(about_btn, Click, "onClick");
        NewEventInterface.AddOnEvent(moreGame_btn, Click, "onClick");
        NewEventInterface.AddOnEvent(gold_btn, Click, "onClick");
        upDataGold();
    }

    void OnEnable()
    {
        isOpen = true;
    }

    void OnDisable()
    {
        isOpen = false;
    }

    void Start()
    {
        // Loading now means the list is there when the more-games panel opens.
        MoreGameManager.GetInstance();
    }

    public void upDataGold()
    {
        gold_btn.GetComponent<Text>().text = "X" + GameManager.GetInstance().getGoldCount();
    }

    public void show()
    {
        gameObject.SetActive(true);
    }

    void Click(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == start_btn)
        {
            GameManager.GetInstance().loadLevel(GameManager.GetInstance().GetCurLevel());
        }
        else if (tr == about_btn)
        {
            // aboutPanel shows this view again when it closes.
            PanelManager.GetInstance().LoadOther("Prefabs/public/aboutPanel", GameObject.Find("Canvas_ui/Root").transform);
            gameObject.SetActive(false);
        }
        else if (tr == moreGame_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/moreGamePanel", GameObject.Find("Canvas_ui/Root").transform);
        }
        else if (tr == gold_btn)
        {
            // At home the HUD's coin button is hidden; the coin label opens the free coins panel.
            PanelManager.GetInstance().LoadOther("Prefabs/public/ADPanel", GameObject.Find("Canvas_ui/Root").transform);
        }
    }
}
