// Stand-in for the Unity engine (not Unity's code): the frame loop that the engine runs, time, input,
// the console, the screen, scenes, the application, the camera and trigger colliders (spheres only).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.AI;

namespace UnityEngine
{
    // not an engine type: the part of the engine that the start drives
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static T[] FindObjectsOfType<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToArray();

        public static void frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Func<IEnumerable<MonoBehaviour>> behaviours = () => FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled && b.gameObject.activeInHierarchy && !b.destroyed);
            foreach (MonoBehaviour b in behaviours().Where(b => !b.started))
            {
                b.started = true;
                b.send("Start");
            }
            // FixedUpdate runs once per frame with that frame's step; Unity runs it on its own
            // fixed timestep.
            behaviours().ToList().ForEach(b => b.send("FixedUpdate"));
            triggers();
            behaviours().ToList().ForEach(b => b.send("Update"));
            behaviours().ToList().ForEach(b => b.stepCoroutines());
            FindObjectsOfType<NavMeshAgent>().ToList().ForEach(a => a.move(deltaTime));
            FindObjectsOfType<AudioSource>().ToList().ForEach(s => s.play(deltaTime));
        }

        // runs frames for the given seconds of game time, or until Application.Quit
        public static void run(float seconds, float step, Action eachFrame)
        {
            for (float end = Time.time + seconds; Time.time < end && !Application.quitting;)
            {
                frame(step);
                eachFrame();
            }
        }

        /// <summary>
        /// Only sphere colliders are tested, and OnTriggerExit and OnTriggerStay are never sent,
        /// unlike Unity, which sends both for any collider shape.
        /// </summary>
        private static void triggers()
        {
            SphereCollider[] colliders = FindObjectsOfType<SphereCollider>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    SphereCollider a = colliders[i];
                    SphereCollider b = colliders[j];
                    bool inside = (a.isTrigger || b.isTrigger) && Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius;
                    if (inside && touching.Add((a, b)))
                    {
                        a.GetComponents<MonoBehaviour>().ToList().ForEach(m => m.send("OnTriggerEnter", b));
                        b.GetComponents<MonoBehaviour>().ToList().ForEach(m => m.send("OnTriggerEnter", a));
                    }
                    else if (!inside)
                    {
                        touching.Remove((a, b));
                    }
                }
            }
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0)
        {
        }
    }

    public static class Input
    {
        // what the start feeds in as the players' controllers
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static string[] joystickNames = new string[0];

        /// <summary>
        /// An axis not in the table gives 0 here; Unity throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
        public static string[] GetJoystickNames() => joystickNames;
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Application
    {
        public static bool quitting;

        public static void Quit() => quitting = true;

        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault();
    }

    public class Rigidbody : Component
    {
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored; Unity adds the required component.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        private static Scene active;

        // unloads the current scene's objects; the start builds the scene asked for
        public static void LoadScene(int sceneBuildIndex)
        {
            // Unity loads the scene after the frame; here the roots are destroyed at once and
            // nothing is loaded.
            Engine.objects.Where(o => o.transform.parent == null).ToList().ForEach(Object.Destroy);
            active.buildIndex = sceneBuildIndex;
        }

        public static Scene GetActiveScene() => active;
    }
}
