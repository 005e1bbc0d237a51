// Stand-in for the Unity engine (not Unity's code): sound, UI, animation and navigation
// components. It plays, draws and animates nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Playback and navigation are reduced to fields that internal play and move calls advance.
    /// </summary>
    public class AudioClip : Object
    {
        private int samples;
        private int frequency;

        public float length => samples / (float)frequency;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying;
        public float time;
        private float level = 1;

        public float volume
        {
            get => level;
            set => level = Math.Clamp(value, 0, 1);
        }

        public void Play()
        {
            isPlaying = clip != null;
            time = 0;
        }

        internal void play(float deltaTime)
        {
            time += isPlaying ? deltaTime : 0;
            if (isPlaying && time >= clip.length)
            {
                time = loop ? time - clip.length : 0;
                isPlaying = loop;
            }
        }
    }

    public class Sprite : Object
    {
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Does nothing in this stub, unlike Unity, which sets the named trigger parameter on the
        /// animator.
        /// </summary>
        public void SetTrigger(string name)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.AI
{
    // the navigation package's NavMeshSurface; its CollectObjects is the package's own code
    public class NavMeshSurface : MonoBehaviour
    {
        public static List<NavMeshSurface> activeSurfaces = new List<NavMeshSurface>();
        public CollectObjects collectObjects = CollectObjects.All;
        public float voxelSize = 1 / 6f;
        internal float height;

        // the baked surface lies at the collected objects' lowest point, on the voxel grid
        public void BuildNavMesh()
        {
            IEnumerable<GameObject> collected = collectObjects == CollectObjects.Children ? hierarchy(gameObject) : Engine.objects;
            height = (float)Math.Round(collected.Min(o => o.transform.position.y) / voxelSize) * voxelSize;
            activeSurfaces.Add(this);
        }

        private static IEnumerable<GameObject> hierarchy(GameObject root) => root.transform.children.SelectMany(child => hierarchy(child.gameObject)).Prepend(root);
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination { get; private set; }
        private bool hasPath;

        public bool SetDestination(Vector3 target)
        {
            NavMeshSurface.activeSurfaces.RemoveAll(s => s == null);
            NavMeshSurface surface = NavMeshSurface.activeSurfaces.OrderBy(s => Vector3.Distance(s.transform.position, target)).FirstOrDefault();
            if (surface == null)
            {
                return false;
            }
            destination = new Vector3(target.x, surface.height, target.z);
            return hasPath = true;
        }

        internal void move(float deltaTime)
        {
            if (hasPath)
            {
                // The agent slides straight toward its destination at full speed, unlike Unity's
                // agent, which follows a baked path with acceleration and turning.
                transform.position = Vector3.MoveTowards(transform.position, destination, speed * deltaTime);
            }
        }
    }
}
