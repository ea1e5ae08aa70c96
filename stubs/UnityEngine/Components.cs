// Stand-in for the Unity engine (not Unity itself): the assets and components that the scripts use.
// Nothing is drawn or played: each keeps the state that a screen or a speaker would show.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; private set; }

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }

        /// <summary>The size of the rectangle over 100 pixels per unit.</summary>
        public Bounds bounds { get { return new Bounds { size = new Vector3(rect.width / 100, rect.height / 100, 0) }; } }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { rect = rect };
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Camera : Behaviour
    {
        /// <summary>The enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                return Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
                    .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }
    }

    /// <summary>
    /// Every stage lasts one second: setting an integer starts that stage anew, and the stage's
    /// time runs on scaled time times speed while the animator is enabled.
    /// </summary>
    public class Animator : Behaviour
    {
        public float speed = 1;
        internal float stageTime;
        readonly Dictionary<int, int> integers = new Dictionary<int, int>();

        public static int StringToHash(string name)
        {
            return name.Aggregate(17, (hash, c) => hash * 31 + c);
        }

        public void SetInteger(int id, int value)
        {
            integers[id] = value;
            stageTime = 0;
        }

        public int GetInteger(int id)
        {
            int value;
            return integers.TryGetValue(id, out value) ? value : 0;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { normalizedTime = stageTime };
        }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    /// <summary>A clip that does not loop stops when its length has played.</summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool loop;
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        float played;

        public void Play()
        {
            isPlaying = clip != null;
            played = 0;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        internal void Tick(float step)
        {
            played += step;
            if (isPlaying && !loop && played >= clip.length)
                isPlaying = false;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
        public static bool pause;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }
    }

    public class Canvas : Behaviour
    {
        public float scaleFactor = 1;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }
}
