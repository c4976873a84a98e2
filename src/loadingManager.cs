using UnityEngine;

/// <summary>
/// The loading scene: on the way home (level 122) it goes to "home", otherwise to "game".
/// </summary>
public class loadingManager : MonoBehaviour
{
    void Start()
    {
        if (GameManager.cur_level == 122)
        {
            GameManager.cur_level = 0;
            Application.LoadLevelAsync("home");
        }
        else
        {
            Application.LoadLevelAsync("game");
        }
    }
}
