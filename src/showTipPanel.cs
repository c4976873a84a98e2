using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tip panel: it shows one otherInfo text and hides itself when clicked.
/// </summary>
public class showTipPanel : MonoBehaviour
{
    void Awake()
    {
        EventInterface.AddOnEvent(gameObject, gameObject, "close", "onClick");
    }

    public void showTalk(int id)
    {
        transform.Find("root/Text").GetComponent<Text>().text = otherInfo.getInfo(id);
        gameObject.SetActive(true);
    }

    void close(GameObject go)
    {
        gameObject.SetActive(false);
    }
}
