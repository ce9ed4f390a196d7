// Stand-in for Unity's built-in components and assets: colliders, renderers, GUI textures, audio,
// animation, camera, textures and materials. Nothing is rendered or played; sounds print a line.
using System;
using System.IO;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    /// <summary>An axis-aligned box of <see cref="size"/> around the transform's position plus center; rotation is ignored.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collider collider;
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = { new Material() };

        internal override void OnCloned()
        {
            // Each renderer owns its materials, so changing one car's texture leaves the others.
            Material[] own = new Material[materials.Length];
            for (int i = 0; i < own.Length; i++) own[i] = new Material { name = materials[i].name, mainTexture = materials[i].mainTexture };
            materials = own;
        }
    }

    /// <summary>A 2D overlay placed in viewport coordinates (0..1) by its transform's x and y.</summary>
    public class GUITexture : Behaviour
    {
        public Color color = Color.white;
        public Texture texture;
    }

    public class Animation : Behaviour
    {
        public bool isPlaying;
        public bool Play() { isPlaying = true; return true; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => Engine.Print("sound play: " + (clip != null ? clip.name : name));
        public void Pause() => Engine.Print("sound paused: " + (clip != null ? clip.name : name));
        public void PlayOneShot(AudioClip clip) => Engine.Print("sound: " + (clip != null ? clip.name : "none"));
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>The camera on the scene object tagged MainCamera.</summary>
        public static Camera mainCamera
        {
            get
            {
                GameObject main = GameObject.FindGameObjectsWithTag("MainCamera") is { Length: > 0 } all ? all[0] : null;
                return main == null ? null : main.GetComponent<Camera>();
            }
        }

        /// <summary>Plain perspective projection: pixels from the bottom left, z the depth in world units.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float focal = Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360);
            float depth = Math.Abs(p.z) < 0.0001f ? 0.0001f : p.z;
            return new Vector3(Screen.width / 2f + p.x / depth * focal, Screen.height / 2f + p.y / depth * focal, p.z);
        }
    }

    public static class Handheld
    {
        public static void Vibrate() => Engine.Print("vibrate");
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        internal int level;
        public float progress;
        public bool isDone => progress >= 1;
    }

    /// <summary>Reads file:// urls at once; the texture has the PNG's size and the file's name.</summary>
    public class WWW
    {
        public readonly string url;
        public readonly string error;
        public readonly byte[] bytes;
        public WWW(string url)
        {
            this.url = url;
            try { bytes = File.ReadAllBytes(url.StartsWith("file://") ? url.Substring(7) : url); }
            catch (Exception e) { error = e.Message; }
        }
        public bool isDone => true;
        public Texture2D texture
        {
            get
            {
                if (bytes == null || bytes.Length < 24) return new Texture2D(8, 8) { name = "?" };
                int Int(int at) => bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
                return new Texture2D(Int(16), Int(20)) { name = Path.GetFileName(url) };
            }
        }
    }
}
