// Stand-in for the Unity engine (not Unity's code): renderers, circle colliders, the camera, audio with no
// device and the animator, holding the state that the scripts set and the host shows.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class SpriteRenderer : Behaviour
    {
        Material materialField;

        public Color color = Color.white;
        public int sortingOrder;

        public Material material => materialField ??= new Material();
    }

    // A circle: radius times the object's localScale.x.
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;

        internal float worldRadius => radius * System.Math.Abs(transform.localScale.x);
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>
        /// Returns the point unchanged, whereas Unity's camera converts screen pixels into world
        /// coordinates.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }
    }

    public class AudioSource : Behaviour
    {
        AudioClip clipField;
        float startedAt = -1;

        public float volume = 1;
        public bool loop;

        public AudioClip clip
        {
            get { return clipField; }
            set
            {
                clipField = value;
                startedAt = -1;
            }
        }

        public void Play()
        {
            startedAt = Time.time;
        }

        public bool isPlaying => clipField != null && startedAt >= 0 && (loop || Time.time - startedAt < clipField.length);
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Animator : Behaviour
    {
        public List<string> triggers = new List<string>();

        /// <summary>
        /// Only records the name; no state machine or transition runs, unlike Unity's Animator.
        /// </summary>
        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }
    }
}
