using UnityEngine;

public class addMusicManager : MonoBehaviour
{
    /// <summary>
    /// Adds an audioManager only when GetInstance returns null, so later panels that call
    /// PlaySoundEffect find one.
    /// </summary>
    void Awake()
    {
        if (null == audioManager.GetInstance())
        {
            gameObject.AddComponent(typeof(audioManager));
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
