// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// MonoBehaviour and the coroutine waits): only what the game's scripts and the example call.
// Engine.cs runs the frames; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        internal virtual bool alive { get { return !destroyed; } }

        // A destroyed object reads as false, as in Unity.
        public static implicit operator bool(Object o)
        {
            return o != null && o.alive;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // Only a GameObject can be cloned here: a component passed in fails the cast, unlike
            // Unity, which clones the component's object and returns the copied component.
            GameObject clone = Engine.Copy((GameObject)(Object)original, parent);
            Engine.Wake(clone);
            return (T)(Object)clone;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject clone = Engine.Copy((GameObject)(Object)original, null);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.Wake(clone);
            return (T)(Object)clone;
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            Engine.destroying.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.Remove(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject o in Engine.objects)
            {
                T found = o.GetComponent<T>();
                if (found != null && Engine.Active(o))
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool kept;
        private bool active = true;

        // The scene that was loaded when the object was made.
        public Scene scene { get; } = Engine.scene;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public void SetActive(bool value)
        {
            // Only the flag changes, unlike Unity, which also calls OnEnable or OnDisable on the
            // object's scripts.
            active = value;
        }

        // Awake runs at once.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Engine.Send(component, "Awake");
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            // Names are matched whole, unlike Unity, where a name holding '/' is read as a path.
            return Engine.objects.Find(o => o.name == name && Engine.Active(o));
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null here, unlike Unity, which throws.
            return Engine.objects.Find(o => o.tag == tag && Engine.Active(o));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public string tag { get { return gameObject.tag; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        internal override bool alive { get { return !destroyed && gameObject.alive; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // Runs the method up to its first yield now; Engine.Frame resumes it.
        public void StartCoroutine(string methodName)
        {
            Engine.StartCoroutine(this, (IEnumerator)Engine.Send(this, methodName));
        }
    }

    // Positions are world positions; moving a transform carries its children along.
    public class Transform : Component
    {
        /// <summary>
        /// Setting rotation neither turns nor moves children, unlike Unity, where a parent's
        /// rotation carries them round.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        internal List<Transform> children = new List<Transform>();
        private Vector3 worldPosition;
        private Transform parentTransform;

        public Vector3 position
        {
            get { return worldPosition; }
            set
            {
                foreach (Transform child in children)
                {
                    child.position += value - worldPosition;
                }
                worldPosition = value;
            }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public int GetSiblingIndex()
        {
            // A root transform gives 0 here, unlike Unity, which gives its index among the scene's
            // root objects.
            return parentTransform == null ? 0 : parentTransform.children.IndexOf(this);
        }

        // A path of child names such as "a/b/c"; inactive children are found too.
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found.children.Find(c => c.name == part);
                if (found == null)
                {
                    return null;
                }
            }
            return found;
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // Counts real time, so Time.timeScale does not slow it.
    public class WaitForSecondsRealtime : WaitForSeconds
    {
        public WaitForSecondsRealtime(float time) : base(time)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public float min;
        public float max;

        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }
}
