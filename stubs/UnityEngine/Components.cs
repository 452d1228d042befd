// Stand-in for UnityEngine's built-in components. There are no clips or renderers: Animator and
// Animation record the states played, and an Animation counts as playing for its clip's length.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public readonly List<string> statesPlayed = new List<string>();

        public string currentState { get; private set; }

        public void Play(string stateName)
        {
            currentState = stateName;
            statesPlayed.Add(stateName);
        }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public readonly List<string> played = new List<string>();
        float playStartedAt = float.NegativeInfinity;

        public bool isPlaying
        {
            get { return clip != null && Time.time < playStartedAt + clip.length; }
        }

        public bool Play()
        {
            played.Add(clip == null ? string.Empty : clip.name);
            playStartedAt = Time.time;
            return clip != null;
        }

        public bool Play(PlayMode mode)
        {
            return Play();
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first camera in the world, the way a scene's camera tagged MainCamera is found.</summary>
        public static Camera main
        {
            get { return Object.FindObjectOfType<Camera>(); }
        }

        /// <summary>One world unit per pixel, centred on the screen.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, position.z);
        }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D { }
}
