// Stand-in for the Unity engine (not Unity itself): the scene's objects, components and behaviours,
// with only the members that the game's scripts call and what the player needs to build a scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            Engine.toDestroy.Add(obj);
        }

        /// <summary>Copies a GameObject with its components and children.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copy = ((GameObject)original).Copy(null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Awaken(copy);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        bool _active = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        /// <summary>A RectTransform among the types takes the place of the plain Transform.</summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = (Transform)Add(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (var type in types.Where(t => t != typeof(RectTransform)))
                Add((Component)Activator.CreateInstance(type));
            Engine.objects.Add(this);
        }

        Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public bool activeSelf { get { return _active; } }

        public bool activeInHierarchy
        {
            get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Activating runs Awake on the behaviours that have not had it and plays the particle
        /// systems; deactivating stops the coroutines of the behaviours on this object and under it.
        /// </summary>
        public void SetActive(bool value)
        {
            if (_active == value) return;
            _active = value;
            if (value)
                Engine.Awaken(this);
            else
                foreach (var behaviour in transform.GetComponentsInChildren<MonoBehaviour>(true))
                    behaviour.StopAllCoroutines();
        }

        /// <summary>Only active objects are found.</summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        internal GameObject Copy(Transform parent)
        {
            var copy = (GameObject)MemberwiseClone();
            copy.components = components.Select(c => c.Copy()).ToList();
            foreach (var component in copy.components)
                component.gameObject = copy;
            copy.transform = copy.GetComponent<Transform>();
            copy.transform.children = new List<Transform>();
            copy.transform.parent = null;
            copy.transform.SetParent(parent, false);
            Engine.objects.Add(copy);
            foreach (var child in transform.children)
                child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>The engine calls Awake, Start and Update by name, as Unity does.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Runs the routine at once up to its first yield; on an inactive object it starts nothing.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy) return null;
            var coroutine = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            Engine.Advance(coroutine);
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (var coroutine in Engine.coroutines.Where(c => c.owner == this))
                coroutine.done = true;
        }

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal double resumeAt;
        internal long steppedOnFrame;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; internal set; }
        public Vector3 position;
        public Vector3 eulerAngles;
        public Vector3 localScale = Vector3.one;

        public Quaternion rotation
        {
            get { return new Quaternion { eulerAngles = eulerAngles }; }
            set { eulerAngles = value.eulerAngles; }
        }

        public Transform FindChild(string name)
        {
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }

        /// <summary>This object's components of type T and those of every object under it.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !gameObject.activeInHierarchy) return;
            found.AddRange(gameObject.components.OfType<T>());
            foreach (var child in children)
                child.Collect(found, includeInactive);
        }

        /// <summary>Positions are kept as they are given, so worldPositionStays changes nothing.</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (this.parent != null) this.parent.children.Remove(this);
            this.parent = parent;
            if (parent != null) parent.children.Add(this);
        }

        public void Rotate(float x, float y, float z)
        {
            eulerAngles = eulerAngles + new Vector3(x, y, z);
        }

        /// <summary>Turns to face the target: pitch about x, yaw about y, no roll.</summary>
        public void LookAt(Transform target)
        {
            var d = target.position - position;
            float flat = (float)Math.Sqrt(d.x * d.x + d.z * d.z);
            eulerAngles = new Vector3(
                -(float)(Math.Atan2(d.y, flat) * 180 / Math.PI),
                (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI),
                0);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}
