// Stand-in for the game engine: sound, particles, renderers, camera, light and the asset types.
using System;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;

        // An enabled source set to play on awake plays its clip, as the engine does.
        internal override void OnEnabled()
        {
            if (playOnAwake && clip != null) Play();
        }

        public void Play() => PlayOneShot(clip);

        public void PlayOneShot(AudioClip sound)
        {
            if (enabled && gameObject.activeInHierarchy) Engine.Print("[sound] " + name + ": " + (sound == null ? "-" : sound.name));
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1);
    }

    public class MeshRenderer : Component
    {
        public Material material = new Material();
    }

    public class Texture2D : Object { }

    public class RenderTexture : Object { }

    public class Sprite : Object { }

    public class ScriptableObject : Object { }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;
        public float fieldOfView = 60;
    }

    public class Light : Behaviour { }

    public class Collider : Component { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1);
        public Sprite sprite;
        public Material material = new Material();
    }
}
