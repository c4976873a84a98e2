using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The label under the bag that names the selected item.
/// </summary>
public class ShowText : MonoBehaviour
{
    public static ShowText instance;

    void Awake()
    {
        instance = this;
    }

    public void showText(string itemName)
    {
        GetComponent<Text>().text = readItemData.getInfo(itemName);
    }
}
