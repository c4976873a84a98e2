/*
 * Shows a sound settings popup with a toggle and a close button. Awake labels the toggle from
 * audioManager's current soundOn, grows root with an overshooting ease and hands both buttons'
 * clicks to onClick. A toggle click flips soundOn and relabels from the new value; close shrinks
 * root to nothing and then destroys the panel.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// The sound settings: sound on or off (audioManager.soundOn), and close.
/// </summary>
public class voicePanel : MonoBehaviour
{

    private Transform sound_btn;
    private Transform close_btn;
    private Transform root;
    private Text soundText;

    void Awake()
    {
        sound_btn = transform.Find("root/sound");
        close_btn = transform.Find("root/close");
        root = transform.Find("root");
        soundText = sound_btn.Find("Text").GetComponent<Text>();
        soundText.text = langChange.SoundText(audioManager.GetInstance().soundOn);
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        EventInterface.AddOnEvent(sound_btn.gameObject, this.gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(close_btn.gameObject, this.gameObject, "onClick", "onClick");
    }

    public void onClick(GameObject go)
    {
        if (go.transform == sound_btn)
        {
            audioManager.GetInstance().soundOn = !audioManager.GetInstance().soundOn;
            soundText.text = langChange.SoundText(audioManager.GetInstance().soundOn);
        }
        // Played after the switch, so turning the sound off is silent.
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (go.transform == close_btn)
        {
            // Destroy runs from the shrink tween's OnKill, so the panel stays until the 0.4 second
            // animation ends.
            root.DOScale(new Vector3(0, 0, 0), 0.4f).SetEase(Ease.InBack).OnKill(delegate()
                {
                    Destroy(this.gameObject);
                });
        }
    }
}
