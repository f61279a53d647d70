// Stand-in for the Unity engine's output devices: animation, sound, sprites, particles, the UI
// (UnityEngine.UI) and the ads service (UnityEngine.Advertisements). They only keep the values
// they are given.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Output devices that only record what they are told: animator parameters, sound state,
    /// colours, sprites and a count of ads.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => values[name] = value;
        public void SetTrigger(string name) => values[name] = true;
        public void SetLayerWeight(int layerIndex, float weight) => values["layer" + layerIndex] = weight;
        public bool GetBool(string name) => values.TryGetValue(name, out object v) && (bool)v;
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public AudioClip lastOneShot { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => lastOneShot = clip;
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        Material _material;
        public Material material => _material ??= new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Does nothing here, unlike Unity, which starts emitting particles.
        /// </summary>
        public void Play() { }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour { }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        /// <summary>How many ads were shown.</summary>
        public static int shown { get; private set; }
        public static void Show() => shown++;
    }
}
