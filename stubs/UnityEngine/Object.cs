// Stand-in for the Unity engine (not Unity): objects, components and the plain components that
// keep the values the scripts give them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object equals null and converts to false.
        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : (object)a == b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object other && this == other;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Copies the original's GameObject with copies of its components, places it and
        /// returns the copy's matching component; Awake runs on the copies.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
            copy.transform.position = position;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                var clone = (Component)c.MemberwiseClone();
                if(clone is MonoBehaviour b) b.started = false;
                copy.Add(clone);
            }
            foreach (Component c in copy.components.ToList()) Engine.Send(c, "Awake");
            return original is GameObject ? (T)(Object)copy : (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)];
        }

        public static void Destroy(Object obj) => Engine.doomed.Add(obj);

        public static void DontDestroyOnLoad(Object target) => Engine.Root(target as GameObject ?? ((Component)target).gameObject).kept = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf = true;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Add(new Transform());
            Engine.objects.Add(this);
        }
        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Add(c);
            Engine.Send(c, "Awake");
            return c;
        }
        internal void Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>Position, scale and parent; a child follows its parent. There is no rotation.</summary>
    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 position
        {
            get => TransformPoint(Vector3.zero);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }
        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPosition + Vector3.Scale(localScale, point);
            return parent == null ? p : parent.TransformPoint(p);
        }
        Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = (parent == null ? point : parent.InverseTransformPoint(point)) - localPosition;
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        /// <summary>Runs the routine to its first yield now, then a step a frame.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class SpriteRenderer : Behaviour
    {
        public bool flipX;
    }

    public class ParticleSystem : Component { }

    public class ParticleSystemRenderer : Component
    {
        public string sortingLayerName;
    }

    public class AudioSource : Behaviour { }

    public class Light : Behaviour
    {
        public float range, intensity;
    }

    /// <summary>Keeps its parameters. The controller and its clips are assets and are not here:
    /// the host names, in events, the function that a clip's animation event calls when a
    /// trigger is set or a bool turns true, and the animator sends it at the end of the frame.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public Dictionary<string, string> events = new Dictionary<string, string>();
        public void SetBool(string name, bool value)
        {
            if(value && !GetBool(name)) Fire(name);
            values[name] = value;
        }
        public void SetTrigger(string name)
        {
            values[name] = true;
            Fire(name);
        }
        public void SetFloat(string name, float value) => values[name] = value;
        public bool GetBool(string name) => values.TryGetValue(name, out object v) && (bool)v;
        public float GetFloat(string name) => values.TryGetValue(name, out object v) ? (float)v : 0;
        void Fire(string name)
        {
            if(events.TryGetValue(name, out string function)) Engine.animationEvents.Add((gameObject, function));
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
