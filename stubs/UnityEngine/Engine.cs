// A plain stand-in for the Unity engine, not the engine itself: time, input, randomness, logging,
// scene loading and the frame loop that a host drives, with only the members that the game's
// scripts and the example host call.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        internal static int frameCount;

        // A fixed step of 1/60 s a frame.
        public static float deltaTime => 1f / 60f;

        public static float time => frameCount / 60f;
    }

    public enum KeyCode
    {
        UpArrow,
        LeftArrow,
        RightArrow,
        Space
    }

    public static class Input
    {
        private static HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();

        internal static void Hold(KeyCode[] keys)
        {
            heldBefore = held;
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        // True only in the frame in which the key becomes held.
        public static bool GetKeyDown(KeyCode key)
        {
            return held.Contains(key) && !heldBefore.Contains(key);
        }
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return generator.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    // The host plays the game a frame at a time.
    public static class PlayerLoop
    {
        private static readonly Dictionary<GameObject, float> dueDestroys = new Dictionary<GameObject, float>();
        internal static bool inFrame;

        // Starts what is new, updates what is live, then carries out the destroys that are due and
        // a scene load. What is added during a frame starts in the next one.
        public static void Frame(params KeyCode[] held)
        {
            inFrame = true;
            Input.Hold(held);
            Time.frameCount++;
            List<MonoBehaviour> behaviours = GameObject.scene.Where(g => g.Live).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.Live))
            {
                behaviour.Send("Update");
            }
            foreach (GameObject gameObject in dueDestroys.Where(d => d.Value <= Time.time).Select(d => d.Key).ToList())
            {
                dueDestroys.Remove(gameObject);
                gameObject.transform.parent = null;
                Remove(gameObject);
            }
            inFrame = false;
            SceneManager.LoadPending();
        }

        internal static void DestroyAt(GameObject gameObject, float due)
        {
            dueDestroys[gameObject] = dueDestroys.TryGetValue(gameObject, out float sooner) ? Math.Min(sooner, due) : due;
        }

        // A destroyed object, taken off its parent, takes its children with it.
        private static void Remove(GameObject gameObject)
        {
            gameObject.destroyed = true;
            GameObject.scene.Remove(gameObject);
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                Remove(gameObject.transform.GetChild(i).gameObject);
            }
        }

        internal static void Clear()
        {
            GameObject.scene.ForEach(g => g.destroyed = true);
            GameObject.scene.Clear();
            dueDestroys.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static string active;
        private static string pending;

        // The host gives the method that builds a scene, as the engine would load it.
        public static void AddScene(string name, Action build)
        {
            builders[name] = build;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = active };
        }

        // Destroys every object of the scene and builds the named one, at the end of the frame or,
        // outside a frame, at once.
        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
            if (!PlayerLoop.inFrame)
            {
                LoadPending();
            }
        }

        internal static void LoadPending()
        {
            if (pending != null)
            {
                PlayerLoop.Clear();
                active = pending;
                pending = null;
                builders[active]();
            }
        }
    }
}
