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

    public void PlaySoundEffect(string path)
    {
        source.PlayOneShot(Resources.Load(path, typeof(AudioClip)) as AudioClip);
    }
}
