// Stand-in for the Unity engine: the components and attributes that the scripts use. Physics and
// sound are not simulated: a body keeps its turn, gravity and velocity; a source keeps its clip.
using System;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public float gravityScale = 1f;
        public Vector2 linearVelocity;

        public float rotation
        {
            get => transform.angle;
            set => transform.angle = value;
        }

        public void AddForce(Vector2 force) => linearVelocity += force;
    }

    public class Collision2D
    {
        public Collision2D(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public GameObject gameObject { get; }
    }

    public class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }
    }

    /// <summary>
    /// Keeps what it plays; the line it writes for each clip it starts stands in for the speakers.
    /// </summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("sound: " + clip.name + (loop ? " (loop)" : ""));
        }

        public void Stop() => isPlaying = false;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}
