// Stand-in for the game engine's logging, application, renderer, particle, animation, audio and
// texture types (UnityEngine): no device is driven; each keeps the state the game's scripts read.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
    }

    public enum RuntimePlatform
    {
        Android
    }

    public static class Application
    {
        /// <summary>
        /// Always reports Android, whatever machine runs the code; Unity reports the real platform.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        /// <summary>The folder set in GAME_PERSISTENT_DATA_PATH, else one in the temporary folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                return Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH")
                    ?? Path.Combine(Path.GetTempPath(), "GamePersistentData");
            }
        }

        public static string loadedLevelName { get; private set; }

        public static void LoadLevel(string name)
        {
            // Only the name is kept and logged; no scene is loaded, where Unity would load it.
            loadedLevelName = name;
            Debug.Log("LoadLevel: " + name);
        }
    }

    public class Material : Object
    {
        public int renderQueue;

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            renderQueue = source.renderQueue;
        }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        [NonSerialized] bool ownMaterial;

        /// <summary>On first read the renderer gets its own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                if (!ownMaterial && sharedMaterial != null)
                {
                    sharedMaterial = new Material(sharedMaterial);
                    ownMaterial = true;
                }
                return sharedMaterial;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class ParticleSystemRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public void Play() { isPlaying = true; }
    }

    public class Animation : Behaviour
    {
        [NonSerialized] string playing;
        /// <summary>
        /// Any name counts as playing and true comes back, where Unity returns false for a clip it
        /// cannot play.
        /// </summary>
        public bool Play(string clipName) { playing = clipName; return true; }
        public void Stop() { playing = null; }
        public bool IsPlaying(string clipName) { return playing != null && playing == clipName; }
        public bool isPlaying { get { return playing != null; } }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null) Debug.Log("AudioSource plays " + clip.name);
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Texture2DArray : Texture { }
}
