// Stand-in for the game engine's scene pieces that only hold state (UnityEngine's Canvas, Light,
// Texture, RectTransform, ParticleSystem, Animation, AudioSource, and UnityEngine.UI's Text,
// RawImage, Button): nothing is drawn or heard; the host prints their state.
namespace UnityEngine
{
    public class Canvas : Behaviour { }

    public class Light : Behaviour { }

    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
    }

    public struct Rect
    {
        public float width, height;
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
        public Rect rect { get { return new Rect { width = sizeDelta.x, height = sizeDelta.y }; } }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Animation : Behaviour
    {
        public void Play(string clip) { Debug.Log(name + " plays " + clip); }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
