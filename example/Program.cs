// The example host: starts the game in "home", then reads commands from standard input, one a line,
// runs frames and prints what the game logs and what the commands show (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Commands print either their own output or, through the log handler, what the game logs, so a
/// redirected run reads as a transcript.
/// </summary>
static class Program
{
    /// <summary>
    /// Flags are read in pairs, so a trailing flag without a value is ignored; an unknown flag
    /// prints the usage and returns 2, while quit or the end of input returns 0.
    /// </summary>
    static int Main(string[] args)
    {
        // This value is the default, --moregames overrides it, and with neither,
        // Game.LocalMoreGames searches upward from the program's folder for stubs/moregames.
        string moreGames = Environment.GetEnvironmentVariable("MOREGAMES_URL");
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--resources") Host.AddResources(System.IO.Path.GetFullPath(args[i + 1]));
            else if (args[i] == "--moregames") moreGames = args[i + 1];
            else { Console.Error.WriteLine("usage: example [--resources <folder>] [--moregames <url>]"); return 2; }
        }
        // The handlers are hooked before Game.Start, so the first scene's load and logs are
        // printed; plain logs print as "log:", others by their lowercased type, such as
        // "warning:".
        Application.logMessageReceived += (text, stack, type) =>
            Console.WriteLine((type == LogType.Log ? "log" : type.ToString().ToLowerInvariant()) + ": " + text);
        SceneManager.sceneLoaded += name => Console.WriteLine("scene: " + name);
        Game.Start(moreGames ?? Game.LocalMoreGames());
        Host.Frame();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Redirected input is echoed so that each command appears above its output.
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            string[] words = line.Trim().Split(' ');
            // rest is everything after the first word, trimmed, with inner spaces kept: "show
            // Canvas_ui/Root" gives "Canvas_ui/Root"; a blank line gives an empty first word,
            // which Run ignores.
            string rest = line.Trim().Substring(words[0].Length).Trim();
            try
            {
                if (words[0] == "quit") return 0;
                Run(words, rest);
            }
            catch (Exception e)
            {
                // A failing command, such as a bad number or a missing word, prints its message,
                // and reading goes on.
                Console.WriteLine("error: " + e.Message);
            }
        }
        return 0;
    }

    static void Run(string[] words, string rest)
    {
        switch (words[0])
        {
            case "": break;
            case "click": Act(rest, go => Host.Click(go)); break;
            case "mouseup": Act(rest, go => Host.MouseUp(go)); break;
            case "wait": Host.Run(float.Parse(rest, CultureInfo.InvariantCulture)); break;
            case "show": Show(rest); break;
            case "panel":
                // Load joins "Prefabs/" + folder + name, so the folder needs its trailing slash:
                // "panel game1/scene/ scene1" loads Prefabs/game1/scene/scene1.
                PanelManager.GetInstance().Load(words[1], words[2]);
                Host.Frame();
                break;
            case "send":
                Act(words[1], go =>
                {
                    int number;
                    // With three words the message has no argument; an integer fourth word goes as
                    // an int, else the words from the fourth on go as one string joined by spaces.
                    // Returning true leaves the "no active object" line to a failed Find.
                    if (words.Length < 4) go.SendMessage(words[2]);
                    else if (int.TryParse(words[3], out number)) go.SendMessage(words[2], number);
                    else go.SendMessage(words[2], string.Join(" ", words.Skip(3)));
                    return true;
                });
                break;
            case "prefs":
                // A string value is shown first; otherwise an existing key is read as an int, and
                // a missing key shows "(none)".
                Console.WriteLine(rest + " = " + (PlayerPrefs.GetString(rest, null) ?? (PlayerPrefs.HasKey(rest) ? PlayerPrefs.GetInt(rest).ToString() : "(none)")));
                break;
            case "net":
                Application.internetReachability = rest == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            case "lang": Application.systemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), rest, true); break;
            default: Console.WriteLine("commands: click mouseup wait show panel send prefs net lang quit"); break;
        }
    }

    // Clicks and messages reach active objects only, as on screen; a frame then runs.
    static void Act(string path, Func<GameObject, bool> act)
    {
        GameObject go = GameObject.Find(path);
        if (go == null || !act(go)) Console.WriteLine("no active object at " + path);
        Host.Frame();
    }

    static void Show(string path)
    {
        if (path == string.Empty)
        {
            foreach (GameObject root in Host.roots) Show(root.transform, 0);
            return;
        }
        string[] parts = path.Split(new[] { '/' }, 2);
        // The first part names a root, and the rest is looked up under each root of that name in
        // turn until one has it.
        Transform start = Host.roots.Where(r => r.name == parts[0]).Select(r => parts.Length == 1 ? r.transform : r.transform.Find(parts[1])).FirstOrDefault(t => t != null);
        if (start == null) Console.WriteLine("nothing at " + path);
        else Show(start, 0);
    }

    static void Show(Transform t, int depth)
    {
        Text text = t.GetComponent<Text>();
        Button button = t.GetComponent<Button>();
        // Indent is two spaces a level; inactive objects, non-empty texts in quotes, and buttons
        // that can't be clicked are marked.
        Console.WriteLine(new string(' ', depth * 2) + t.name
            + (t.gameObject.activeSelf ? string.Empty : " (inactive)")
            + (text != null && text.text != string.Empty ? " \"" + text.text + "\"" : string.Empty)
            + (button != null && !button.interactable ? " [not interactable]" : string.Empty));
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1);
    }
}
