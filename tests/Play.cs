using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh game for one test, started as the example starts it, with the tests' level views added to
// the resources. What the game logs is kept; an error or exception fails the test at its end.
public class Play : IDisposable
{
    public readonly List<string> log = new List<string>();
    public const string Bag = "Canvas_ui/Root/uiPanel/itemRoot/root/Viewport/root";

    public Play()
    {
        Host.Reset();
        Host.AddResources(Repo("tests/Resources"));
        Application.logMessageReceived += Collect;
        Game.Start(Game.LocalMoreGames());
        Host.Frame();
    }

    void Collect(string text, string stack, LogType type)
    {
        log.Add((type == LogType.Log ? string.Empty : type + ": ") + text + (type == LogType.Exception ? stack : string.Empty));
    }

    public IEnumerable<string> errors
    {
        get { return log.Where(l => l.StartsWith("Error") || l.StartsWith("Exception")); }
    }

    public void Dispose()
    {
        Application.logMessageReceived -= Collect;
        Assert.Empty(errors);
    }

    public static string Repo(string relative)
    {
        for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
        {
            if (Directory.Exists(Path.Combine(dir.FullName, relative))) return Path.Combine(dir.FullName, relative);
        }
        throw new DirectoryNotFoundException(relative);
    }

    public static GameObject Find(string path) { return GameObject.Find(path); }
    public static bool Shown(string path) { return Find(path) != null; }
    public static string TextOf(string path) { return Find(path).GetComponent<Text>().text; }

    // The saved flags of an open level view.
    public static scenePanel_common Flags(string view = "scene1")
    {
        return PanelManager.GetInstance().GetPanel(view).GetComponent<scenePanel_common>();
    }

    // A click as the player makes it, then one frame.
    public void Click(string path)
    {
        Assert.True(Host.Click(Find(path)), "no active object at " + path);
        Host.Frame();
    }

    public void Click(Transform target)
    {
        Assert.True(Host.Click(target.gameObject), "not active: " + target.name);
        Host.Frame();
    }

    // Loads a level as the game does, through the loading scene, and opens its first view.
    public GameObject Level(int level, string view = null)
    {
        GameManager.GetInstance().loadLevel(level);
        Host.Run(0.2f);
        Assert.NotNull(gameSceneManager.instance);
        return view == null ? null : Panel(view);
    }

    public GameObject Panel(string view)
    {
        string[] parts = view.Split('/');
        GameObject panel = PanelManager.GetInstance().Load(parts[0] + "/", parts[1]);
        Host.Frame();
        return panel;
    }

    public string[] BagItems()
    {
        Transform root = GameObject.Find("Canvas_ui/Root/uiPanel").transform.Find("itemRoot/root/Viewport/root");
        return Enumerable.Range(0, root.childCount).Select(i => root.GetChild(i).name).Where(n => n != "item").ToArray();
    }

    // Opens the bag when it is closed and selects the item's slot.
    public void Select(string item)
    {
        if (!Shown("Canvas_ui/Root/uiPanel/itemRoot")) { Click("Canvas_ui/Root/uiPanel/beibao"); Host.Run(0.6f); }
        Click(Bag + "/" + item);
    }
}
