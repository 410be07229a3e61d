// Stand-in for the Unity engine (not Unity): sprites, materials, renderers and audio. Nothing is
// drawn or heard: renderers keep their values, audio sources record what they were told to play.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material(Material source)
        {
            if (!ReferenceEquals(source, null))
            {
                color = source.color;
                name = source.name;
            }
        }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        public int sortingOrder;

        [NonSerialized]
        bool ownMaterial;

        // As in the engine, the first use gives this renderer its own copy of the material.
        public Material material
        {
            get
            {
                if (!ownMaterial)
                {
                    sharedMaterial = new Material(sharedMaterial);
                    ownMaterial = true;
                }
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                ownMaterial = true;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public float minDistance = 1;
        public float maxDistance = 500;
        public AudioClip clip;

        // Host side: what the source was told to do.
        [NonSerialized]
        public bool isPlaying;
        [NonSerialized]
        public bool isPaused;
        [NonSerialized]
        public List<AudioClip> oneShots = new List<AudioClip>();

        public void Play()
        {
            isPlaying = true;
            isPaused = false;
        }

        public void Pause()
        {
            isPaused = true;
        }

        public void UnPause()
        {
            isPaused = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            oneShots.Add(clip);
        }
    }
}
