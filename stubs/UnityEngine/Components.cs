// Stand-in for the Unity engine (UnityEngine): the built-in components the scripts use. Colliders are spheres,
// agents walk straight to their destination, clips are named placeholders and nothing is drawn or heard.
using UnityEngine.AI;

namespace UnityEngine
{
    /// <summary>A trigger sphere of the given radius around its object.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public float radius = 0.5f;
    }

    public class CapsuleCollider : Collider
    {
    }

    /// <summary>CrossFade records the clip now playing.</summary>
    public class Animation : Behaviour
    {
        public string clipPlaying { get; private set; }

        public void CrossFade(string animation, float fadeLength) => clipPlaying = animation;
    }

    public class Animator : Behaviour
    {
    }

    /// <summary>A named placeholder of the given length in seconds.</summary>
    public class AudioClip : Object
    {
        public readonly float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    /// <summary>Plays the clip once, in real time; Pause holds its place until UnPause.</summary>
    public class AudioSource : Behaviour
    {
        bool playing;
        int startFrame, pausedFrame = -1;
        public AudioClip clip;
        public bool isPlaying => playing && pausedFrame < 0 && EngineHost.frame - startFrame < clip.length * 60;

        public void Play() => (playing, startFrame, pausedFrame) = (true, EngineHost.frame, -1);
        public void Pause() => pausedFrame = pausedFrame < 0 ? EngineHost.frame : pausedFrame;

        public void UnPause()
        {
            if (pausedFrame >= 0)
                (startFrame, pausedFrame) = (startFrame + EngineHost.frame - pausedFrame, -1);
        }

        public void Stop() => playing = false;
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks straight toward its destination at speed units a second of game time, facing it.</summary>
    public class NavMeshAgent : Behaviour
    {
        Vector3? destination;
        public float speed = 3.5f;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        internal void Move()
        {
            if (!(destination is Vector3 target))
                return;
            var way = target - transform.position;
            var (distance, step) = (way.magnitude, speed * Time.deltaTime);
            if (distance > 0)
            {
                transform.rotation = Quaternion.LookRotation(way);
                transform.position = distance <= step ? target : transform.position + way * (step / distance);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Slider : Behaviour
    {
    }
}
