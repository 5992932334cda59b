// Stand-in for the Unity engine: animation, sound, 2D physics bodies, sprites, web requests and the
// Android device. Sound and pictures are not played or drawn: playing prints, pictures are sizes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using UnityEngine.Audio;

namespace UnityEngine
{
    /// <summary>Keeps its parameters (triggers stay set) and speed; no animation runs.</summary>
    public class Animator : Behaviour
    {
        public float speed = 1;
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object value) && (bool)value;
        public void SetFloat(string name, float value) => parameters[name] = value;
    }

    public class AudioClip : Object { }

    /// <summary>Every source plays through the master mixer: what plays is printed, marked muted
    /// when the source is muted or the mixer's MasterVol is at -80 dB.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute, loop;
        public float volume = 1;

        public void Play() => Print(clip);
        public void PlayOneShot(AudioClip oneShot) => Print(oneShot);

        void Print(AudioClip played)
        {
            bool muted = mute || (AudioMixer.Master.GetFloat("MasterVol", out float db) && db <= -80);
            Console.WriteLine($"[audio] {name} plays {played?.name}" + (muted ? " (muted)" : ""));
        }
    }

    public class Rigidbody2D : Component
    {
        /// <summary>Moves the transform at each fixed step.</summary>
        public Vector2 velocity;
    }

    public class BoxCollider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class Texture2D : Object
    {
        public readonly int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = "downloaded" };
    }

    /// <summary>Reads file:// and http://localhost URLs for real, at once; anything else or a failure
    /// sets error. The texture has the picture's size when it is a PNG, else 8 x 8 as Unity gives.</summary>
    public class WWW : IDisposable
    {
        public readonly string error;
        public readonly Texture2D texture;

        public WWW(string url)
        {
            try
            {
                var uri = new Uri(url);
                byte[] bytes = uri.IsFile ? File.ReadAllBytes(uri.LocalPath)
                    : uri.Scheme == "http" && uri.IsLoopback ? new HttpClient().GetByteArrayAsync(uri).GetAwaiter().GetResult()
                    : throw new IOException("No network here: " + url);
                bool png = bytes.Length > 24 && bytes.Take(4).SequenceEqual(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' });
                texture = png ? new Texture2D(BigEndian(bytes, 16), BigEndian(bytes, 20)) : new Texture2D(8, 8);
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        static int BigEndian(byte[] b, int at) => b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];

        public void Dispose() { }
    }

    /// <summary>The device: a phone whose installed packages are a setting (none by default). In the
    /// editor there is no Android, and every call throws as Unity's does.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public static List<string> installedPackages = new List<string>();
        readonly object value;

        public AndroidJavaObject(object value)
        {
            if (Application.isEditor) throw new Exception("AndroidJavaObject is only available on Android");
            this.value = value;
        }

        public T GetStatic<T>(string fieldName) => fieldName == "currentActivity" ? (T)(object)new AndroidJavaObject("activity") : throw Missing(fieldName);

        public T Get<T>(string fieldName) => fieldName == "packageName" ? (T)value : throw Missing(fieldName);

        public T Call<T>(string methodName, params object[] args) => (T)(methodName switch
        {
            "getPackageManager" => new AndroidJavaObject("packageManager"),
            "getInstalledPackages" => new AndroidJavaObject(installedPackages.ToList()),
            "size" => (object)((List<string>)value).Count,
            "get" => new AndroidJavaObject(((List<string>)value)[(int)args[0]]),
            _ => throw Missing(methodName)
        });

        static Exception Missing(string member) => new Exception("java.lang.NoSuchMethodError: " + member);

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>The one master mixer asset, which every AudioSource plays through.</summary>
    public class AudioMixer : Object
    {
        public static readonly AudioMixer Master = new AudioMixer { name = "MasterMixer" };
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
        internal void Reset() => values.Clear();
    }
}
