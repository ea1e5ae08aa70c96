// Stand-in for the Unity engine (not Unity itself): the frame loop that the player drives, and the
// engine's static services (time, input, application, screen, resources, random numbers).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>What the player calls to load a scene, press keys and run frames.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static bool loaded;
        static long frame;
        static double scaledTime;

        /// <summary>Exceptions thrown by the scripts: Unity logs them and goes on, and so does this.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static bool HasQuit { get; internal set; }

        /// <summary>Empties the scene and puts time, input and audio back as they are at launch.</summary>
        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            keys.Clear();
            Errors.Clear();
            loaded = HasQuit = false;
            frame = 0;
            scaledTime = 0;
            Time.timeScale = 1;
            Time.unscaledTime = 0;
            AudioListener.volume = 1;
            AudioListener.pause = false;
            Button.selected = null;
        }

        /// <summary>Loads the scene built so far: Awake runs on the behaviours of its active objects.</summary>
        public static void Load()
        {
            loaded = true;
            foreach (var root in objects.Where(o => o.transform.parent == null).ToArray())
                Awaken(root);
        }

        /// <summary>The key is down for the next frame.</summary>
        public static void Press(KeyCode key)
        {
            keys.Add(key);
        }

        public static void Frame(float step)
        {
            frame++;
            Time.unscaledDeltaTime = step;
            Time.deltaTime = step * Time.timeScale;
            Time.unscaledTime += step;
            scaledTime += Time.deltaTime;

            var selected = Button.selected;
            if ((Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)) &&
                selected != null && selected.gameObject.activeInHierarchy)
                Try(() => selected.onClick?.Invoke());

            var behaviours = Live<MonoBehaviour>();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in behaviours.Where(b => b.enabled && b.gameObject.activeInHierarchy))
                Call(behaviour, "Update");
            foreach (var animator in Live<Animator>())
                animator.stageTime += Time.deltaTime * animator.speed;
            if (!AudioListener.pause)
                foreach (var source in Live<AudioSource>())
                    source.Tick(step);

            foreach (var coroutine in coroutines.ToArray())
                if (!coroutine.done && coroutine.steppedOnFrame < frame && Ready(coroutine))
                    Advance(coroutine);
            coroutines.RemoveAll(c => c.done);

            // Only GameObjects passed to Destroy are removed in this stub; a component passed to
            // it stays. Unity removes that component from its object.
            foreach (var gone in toDestroy.OfType<GameObject>())
            {
                gone.SetActive(false);
                gone.transform.SetParent(null, false);
                foreach (var transform in gone.transform.GetComponentsInChildren<Transform>(true))
                    objects.Remove(transform.gameObject);
            }
            toDestroy.Clear();
            keys.Clear();
        }

        static List<T> Live<T>() where T : Behaviour
        {
            return objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<T>())
                .Where(b => b.enabled).ToList();
        }

        internal static void Awaken(GameObject gameObject)
        {
            if (!loaded) return;
            foreach (var behaviour in gameObject.transform.GetComponentsInChildren<MonoBehaviour>(false).Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            // Play On Awake, on by default: a particle system plays as its object becomes active.
            foreach (var particles in gameObject.transform.GetComponentsInChildren<ParticleSystem>(false))
                particles.Play();
        }

        static void Call(MonoBehaviour behaviour, string message)
        {
            var method = behaviour.GetType().GetMethod(message,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
                Try(() => method.Invoke(behaviour, null));
        }

        static void Try(Action action)
        {
            try { action(); }
            catch (TargetInvocationException e) { Errors.Add(e.InnerException); }
            catch (Exception e) { Errors.Add(e); }
        }

        static bool Ready(Coroutine coroutine)
        {
            if (coroutine.wait is WaitForSeconds) return scaledTime >= coroutine.resumeAt;
            var awaited = coroutine.wait as Coroutine;
            return awaited == null || awaited.done;
        }

        /// <summary>Runs the routine to its next yield; a coroutine that has already ended is not waited for.</summary>
        internal static void Advance(Coroutine coroutine)
        {
            coroutine.steppedOnFrame = frame;
            while (true)
            {
                bool more = false;
                Try(() => more = coroutine.routine.MoveNext());
                if (coroutine.done) return;
                if (!more)
                {
                    coroutine.done = true;
                    return;
                }
                coroutine.wait = coroutine.routine.Current;
                var awaited = coroutine.wait as Coroutine;
                if (awaited != null && awaited.done) continue;
                var seconds = coroutine.wait as WaitForSeconds;
                if (seconds != null) coroutine.resumeAt = scaledTime + seconds.seconds;
                return;
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode
    {
        Return,
        KeypadEnter,
        Escape,
        Mouse0
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keys.Contains(key);
        }
    }

    public static class Application
    {
        /// <summary>$XDG_CONFIG_HOME, else ~/.config, then unity3d/company/product; made on first use.</summary>
        public static string persistentDataPath
        {
            get
            {
                var config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
                if (string.IsNullOrEmpty(config))
                    config = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config");
                // The company and product folders are fixed names in this stub, whereas Unity
                // takes them from the project's player settings.
                return Directory.CreateDirectory(Path.Combine(config, "unity3d", "DefaultCompany", "VisualNovel")).FullName;
            }
        }

        /// <summary>Ends the player's loop.</summary>
        public static void Quit()
        {
            Engine.HasQuit = true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// This stub uses a fixed, settable 1280, unlike Unity, where Screen.width is read-only and
        /// gives the actual screen or window width.
        /// </summary>
        public static int width = 1280;
    }

    public static class Resources
    {
        /// <summary>Inactive objects' components are included.</summary>
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            // Only components of scene objects are searched in this stub, while Unity's
            // FindObjectsOfTypeAll also returns loaded assets.
            return Engine.objects.SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray<Object>();
        }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        public static float Range(float min, float max)
        {
            // The result is at least min and always below max in this stub, while Unity's float
            // Range can also return max.
            return min + (float)generator.NextDouble() * (max - min);
        }
    }
}
