/*
 * Fetches the other-games list with WWW once, starting on the frame after GetInstance creates its
 * object, which is kept across scenes. Each usable line adds the game's icon sprite, keyed by its
 * number as an int, and its address, keyed by the number as a string. Icons are requested one at a
 * time in list order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the list of other games from GameManager.MoreGameURL: list.txt, one line a game ("number
/// address", numbers from 1), and an icon per game, number + ".png".
/// </summary>
public class MoreGameManager : MonoBehaviour
{
    private static MoreGameManager instance;

    public Dictionary<int, Sprite> iconInfo = new Dictionary<int, Sprite>();
    public Dictionary<string, string> urlList = new Dictionary<string, string>();

    public static MoreGameManager GetInstance()
    {
        if (instance == null)
        {
            GameObject obj = new GameObject();
            obj.name = "MoreGameManager";
            DontDestroyOnLoad(obj);
            instance = obj.AddComponent(typeof(MoreGameManager)) as MoreGameManager;
        }
        return instance;
    }

    void Start()
    {
        StartCoroutine(loadList());
    }

    IEnumerator loadList()
    {
        WWW list = new WWW(GameManager.MoreGameURL + "list.txt");
        yield return list;
        // On a failed list request the two dictionaries stay empty.
        if (list.error != null)
        {
            Debug.LogWarning("more games: " + list.error);
            yield break;
        }
        foreach (string line in list.text.Split('\n'))
        {
            string[] game = line.Trim().Split(' ');
            // Lines with fewer than two words, such as blank or trailing ones, are skipped; words
            // after the second are ignored.
            if (game.Length < 2)
            {
                continue;
            }
            WWW icon = new WWW(GameManager.MoreGameURL + game[0] + ".png");
            yield return icon;
            Texture2D texture = icon.texture;
            iconInfo[int.Parse(game[0])] = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            // For a line "3 x", iconInfo[3] and urlList["3"] are set; a repeated number overwrites
            // the earlier entry.
            urlList[game[0]] = game[1];
        }
    }
}
