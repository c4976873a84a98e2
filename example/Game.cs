// The host's part of the game: the scenes that Unity's editor would hold, each made of what it
// holds and nothing more, and the start in "home". The tests start the game the same way.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    public static void RegisterScenes()
    {
        Host.RegisterScene("home", () =>
        {
            Transform root = Canvases();
            PanelManager.GetInstance().LoadOther("Prefabs/public/uiPanel", root);
            PanelManager.GetInstance().LoadOther("Prefabs/public/homePanel", root);
        });
        Host.RegisterScene("loading", () =>
        {
            GameObject view = new GameObject("loading");
            view.transform.SetParent(Canvases(), false);
            view.AddComponent<Text>();
            view.AddComponent<loadingText>();
            view.AddComponent<loadingManager>();
        });
        Host.RegisterScene("game", () =>
        {
            Transform root = Canvases();
            PanelManager.GetInstance().LoadOther("Prefabs/public/uiPanel", root);
            new GameObject("gameSceneManager").AddComponent<gameSceneManager>();
        });
    }

    // Canvas_scene/PanelRoot for the level's views, Canvas_ui/Root for the HUD and the panels, and
    // the object that adds the sound.
    static Transform Canvases()
    {
        new GameObject("music").AddComponent<addMusicManager>();
        new GameObject("PanelRoot").transform.SetParent(new GameObject("Canvas_scene").transform, false);
        GameObject root = new GameObject("Root");
        root.transform.SetParent(new GameObject("Canvas_ui").transform, false);
        return root.transform;
    }

    // The more-games list is read from this machine: stubs/moregames, or the address given.
    public static string LocalMoreGames()
    {
        for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
        {
            string folder = Path.Combine(dir.FullName, "stubs", "moregames");
            if (Directory.Exists(folder)) return new Uri(folder + Path.DirectorySeparatorChar).AbsoluteUri;
        }
        throw new DirectoryNotFoundException("stubs/moregames");
    }

    // As the player starts the game: the game manager made, the home screen (level 0) shown.
    public static void Start(string moreGamesUrl)
    {
        RegisterScenes();
        GameManager.MoreGameURL = moreGamesUrl;
        GameManager.GetInstance();
        GameManager.cur_level = 0;
        Host.LoadScene("home");
    }
}
