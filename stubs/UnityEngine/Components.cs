// Stand-in for Unity's built-in components and assets that the scripts touch: UI Text and Image,
// SpriteRenderer, Renderer/Material, Animator, ParticleSystem, Camera, textures and audio.
// Nothing is drawn: each keeps the state the scripts set, and the host reads it to show the screen.
using System.Collections.Generic;

namespace UnityEngine
{
    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
    }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Renderer : Behaviour
    {
        public Material material = new Material();
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour
    {
        string sState = "";
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        /// <summary>
        /// This takes effect at once here, whereas in Unity the new state shows from the next
        /// Animator update.
        /// </summary>
        public void Play(string stateName) { sState = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = sState }; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out var v) ? v : 0f; }
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// This does nothing here, whereas Unity starts the system, and its children when
        /// withChildren is true.
        /// </summary>
        public void Play(bool withChildren) { }
    }

    public class Camera : Behaviour
    {
        /// Renders nothing: the stand-in has no renderer.
        public void Render() { }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; name = "Texture2D"; }
        /// Reads the screen's pixels: the stand-in's screen is blank, so the texture stays blank.
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    public class WebCamTexture : Texture
    {
        public bool isPlaying { get; private set; }
        public WebCamTexture() { name = "WebCamTexture"; width = 640; height = 480; }
        public void Play() { isPlaying = true; Engine.Print("[camera] playing"); }
        public void Stop() { isPlaying = false; Engine.Print("[camera] stopped"); }
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    /// Plays nothing aloud; a clip counts as playing for its length in game time, or until stopped if it loops.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        double fStart = -1;
        AudioClip playing;

        public bool isPlaying
        {
            get { return playing != null && fStart >= 0 && (loop || Engine.time < fStart + playing.length); }
        }

        public void Play() { playing = clip; fStart = Engine.time; }
        public void PlayOneShot(AudioClip one) { playing = one; fStart = Engine.time; }
        public void Stop() { fStart = -1; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public float fillAmount = 1f;
    }
}
