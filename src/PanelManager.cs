using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Panels of the current scene. Load stacks the level's views and close-ups under
/// Canvas_scene/PanelRoot, showing only the top one; LoadOther opens a prefab anywhere.
/// </summary>
public class PanelManager : MonoBehaviour
{
    private static PanelManager instance;

    public List<GameObject> panelList = new List<GameObject>();

    /// <summary>
    /// One per scene: it is not kept, so the next scene makes its own.
    /// </summary>
    public static PanelManager GetInstance()
    {
        if (instance == null)
        {
            GameObject obj = new GameObject();
            obj.name = "PanelManager";
            instance = obj.AddComponent(typeof(PanelManager)) as PanelManager;
        }
        return instance;
    }

    public GameObject LoadOther(string path, Transform parent)
    {
        GameObject prefab = Resources.Load(path) as GameObject;
        GameObject go = Instantiate(prefab, parent) as GameObject;
        go.name = prefab.name;
        return go;
    }

    /// <summary>
    /// The new panel joins panelList after its OnEnable has run, so its scripts find the panel
    /// under it on top of the list.
    /// </summary>
    public GameObject Load(string folder, string name)
    {
        GameObject go = LoadOther("Prefabs/" + folder + name, GameObject.Find("Canvas_scene/PanelRoot").transform);
        if (panelList.Count > 0)
        {
            panelList[panelList.Count - 1].SetActive(false);
        }
        panelList.Add(go);
        return go;
    }

    public Transform GetPanel(string name)
    {
        foreach (GameObject panel in panelList)
        {
            if (panel.name == name)
            {
                return panel.transform;
            }
        }
        return null;
    }

    /// <summary>
    /// Closes the top close-up and shows the panel under it; the level's bottom view stays.
    /// </summary>
    public void lastPanel(bool destroy)
    {
        if (panelList.Count < 2)
        {
            return;
        }
        GameObject top = panelList[panelList.Count - 1];
        panelList.RemoveAt(panelList.Count - 1);
        if (destroy)
        {
            Destroy(top);
        }
        else
        {
            top.SetActive(false);
        }
        panelList[panelList.Count - 1].SetActive(true);
    }

    public void closeWaiting()
    {
        GameManager.GetInstance().closeWaiting_();
    }
}
