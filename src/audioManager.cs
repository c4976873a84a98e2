using UnityEngine;

/// <summary>
/// Plays the sound effects. addMusicManager adds it to its own object, which is kept across scenes.
/// </summary>
public class audioManager : MonoBehaviour
{
    private static audioManager instance;
    private AudioSource source;

    public static audioManager GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
        source = gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// Nothing plays while the sound is off in the sound settings (voicePanel).
    /// </summary>
    public void PlaySoundEffect(string path)
    {
        if (PlayerPrefs.GetInt("sound", 1) == 0)
        {
            return;
        }
        source.PlayOneShot(Resources.Load(path, typeof(AudioClip)) as AudioClip);
    }
}
