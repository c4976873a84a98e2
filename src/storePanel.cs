/*
 * Shows a purchase popup with three buttons under root. Awake finds the buttons, fills the two
 * purchase labels with langChange text, and grows root to full size over 0.4 seconds with an
 * overshooting ease. It then hands every button's clicks to onClick through EventInterface.
 * onClick plays the button sound, then either asks GameManager for one of the two purchases or
 * shrinks root to nothing and destroys the whole panel.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// The store that the help button opens when coins are short: this level's hint, all hints, and
/// close. A purchase leaves the store open; the answer comes through GameManager.
/// </summary>
public class storePanel : MonoBehaviour
{

    private Transform help_btn;
    private Transform allHelp_btn;
    private Transform close_btn;
    private Transform root;

    void Awake()
    {
        help_btn = transform.Find("root/help");
        allHelp_btn = transform.Find("root/allHelp");
        close_btn = transform.Find("root/close");
        root = transform.Find("root");
        help_btn.Find("Text").GetComponent<Text>().text = langChange.BuyHelpText();
        allHelp_btn.Find("Text").GetComponent<Text>().text = langChange.BuyAllHelpText();
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        EventInterface.AddOnEvent(help_btn.gameObject, this.gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(allHelp_btn.gameObject, this.gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(close_btn.gameObject, this.gameObject, "onClick", "onClick");
    }

    public void onClick(GameObject go)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // Buttons are told apart by comparing the clicked object's transform with those found in
        // Awake.
        if (go.transform == help_btn)
        {
            GameManager.GetInstance().buyHelp();
        }
        else if (go.transform == allHelp_btn)
        {
            GameManager.GetInstance().buyAllHelp();
        }
        else if (go.transform == close_btn)
        {
            root.DOScale(new Vector3(0, 0, 0), 0.4f).SetEase(Ease.InBack).OnKill(delegate()
                {
                    Destroy(this.gameObject);
                });
        }
    }
}
