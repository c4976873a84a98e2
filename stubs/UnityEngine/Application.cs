// Stand-in for Unity's Application, WWW and the asset types (Sprite, Texture2D, TextAsset,
// AudioClip, AudioSource). The platform, language and network state are settable by the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        public static RuntimePlatform platform { get; set; }
        public static SystemLanguage systemLanguage { get; set; }
        public static NetworkReachability internetReachability { get; set; }
        internal static readonly List<string> openedURLs = new List<string>();

        static Application() { Reset(); }

        internal static void Reset()
        {
            // Reports a Linux player, English and a LAN connection until the host sets otherwise,
            // whatever machine runs it; Unity reads these from the device.
            platform = RuntimePlatform.LinuxPlayer;
            systemLanguage = SystemLanguage.English;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            openedURLs.Clear();
        }

        internal static void Log(object message, LogType type)
        {
            Exception e = message as Exception;
            string text = e != null ? e.GetType().Name + ": " + e.Message : message == null ? "Null" : message.ToString();
            if (logMessageReceived != null) logMessageReceived(text, e != null ? e.StackTrace : string.Empty, type);
        }

        // No browser or store here: the address is printed and kept.
        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
            Debug.Log("OpenURL " + url);
        }

        public static AsyncOperation LoadLevelAsync(string sceneName) { return SceneManager.LoadSceneAsync(sceneName); }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public int width { get; private set; }
        public int height { get; private set; }

        // The size comes from a PNG header; the pixels are not decoded, nothing draws them.
        internal static Texture2D FromPng(byte[] png)
        {
            Func<int, int> be = i => png[i] << 24 | png[i + 1] << 16 | png[i + 2] << 8 | png[i + 3];
            return png.Length >= 24 ? new Texture2D(be(16), be(20)) : new Texture2D(0, 0);
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        /// <summary>
        /// The rect and pivot are ignored here, while Unity's Sprite.Create uses them to cut and
        /// anchor the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, name = texture.name }; }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        // Nothing can be heard here: the clips played are recorded.
        internal readonly List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null) { Debug.LogError("PlayOneShot was called with a null AudioClip."); return; }
            played.Add(clip);
        }
    }

    // Fetches an http(s) or file:// address; a coroutine that yields it waits until it is done.
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<byte[]> download;

        public WWW(string url)
        {
            if (!url.StartsWith("file://")) { download = client.GetByteArrayAsync(url); return; }
            try { download = Task.FromResult(File.ReadAllBytes(new Uri(url).LocalPath)); }
            catch (Exception e) { download = Task.FromException<byte[]>(e); }
        }

        public bool isDone { get { return download.IsCompleted; } }
        public override bool keepWaiting { get { return !isDone; } }
        public string error { get { return download.IsFaulted ? download.Exception.InnerException.Message : null; } }
        public byte[] bytes { get { return download.IsCompletedSuccessfully ? download.Result : new byte[0]; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture { get { return Texture2D.FromPng(bytes); } }
    }
}
