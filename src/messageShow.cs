/*
 * Shows a dialog with a title, a message and an OK button. The button plays the button sound and
 * closes the dialog with a 0.3-second shrink, destroying it when the tween is killed.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class messageShow : MonoBehaviour
{

    private Transform close_btn1;
    private Transform root;

    private Text Tatilmessage;
    private Text messageText;

    public Text tipText;


    void Awake()
    {
        root = transform.Find("root");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        close_btn1 = transform.Find("root/ok");
        Tatilmessage = transform.Find("root/message1").GetComponent<Text>();
        messageText = transform.Find("root/message").GetComponent<Text>();

        EventInterface.AddOnEvent(close_btn1.gameObject, this.gameObject, "onClick", "onClick");
    }

    /// <summary>
    /// Awake looks up both text fields, so call this only after Awake has run, which for an active
    /// object happens during Instantiate.
    /// </summary>
    public void showMessage(string tatil,string message)
    {
        Tatilmessage.text = tatil;
        messageText.text = message;
    }

    public void onClick(GameObject go)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        root.DOScale(new Vector3(0, 0, 0), 0.3f).SetEase(Ease.InBack).OnKill(delegate()
            {
                Destroy(this.gameObject);
            });
    }

    // Update is called once per frame
    void Update()
    {

    }
}
