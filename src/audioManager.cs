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
    /// Sound effects on or off, kept in PlayerPrefs "sound"; the sound settings (voicePanel) switch it.
    /// </summary>
    public bool soundOn
    {
        get { return PlayerPrefs.GetInt("sound", 1) != 0; }
        set { PlayerPrefs.SetInt("sound", value ? 1 : 0); }
    }

    /// <summary>
    /// Nothing plays while the sound is off.
    /// </summary>
    public void PlaySoundEffect(string path)
    {
        if (!soundOn)
        {
            return;
        }
        source.PlayOneShot(Resources.Load(path, typeof(AudioClip)) as AudioClip);
    }
}
