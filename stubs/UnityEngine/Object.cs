// Stand-in for the Unity engine (UnityEngine), written from the game's own calls so that its scripts run
// without Unity: objects, components and the messages Unity sends them. Nothing is rendered.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable CS0660, CS0661 // as in Unity, == treats a destroyed object as null; Equals stays by reference
namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal virtual bool alive => true;

        public static implicit operator bool(Object o) => !(o is null) && o.alive;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Only a GameObject can be destroyed in this stub, because a component passed here fails
        /// the cast and throws. Unity's Destroy also accepts a component and removes just that
        /// component from its object.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => EngineHost.pending.Add(((GameObject)obj, Time.now + t));
        public static void DestroyImmediate(Object obj) => EngineHost.Kill((GameObject)obj);
        /// <summary>
        /// Unity keeps the component's GameObject when DontDestroyOnLoad is given a component. Here
        /// the cast throws for anything but a GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        /// <summary>Copies the object, its children and components into the open scene; fields that point
        /// inside the original point at the copy.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            // Only a GameObject can be cloned here. Unity's Instantiate also takes a component,
            // copies its whole object and returns the matching component of the copy. This stub
            // also copies every field through MemberwiseClone, not only the ones Unity serializes.
            var copy = GameObject.Copy((GameObject)(Object)original, null, map);
            foreach (var script in map.Values.OfType<MonoBehaviour>())
                for (var type = script.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(script) is Object value && map.TryGetValue(value, out var inCopy))
                            field.SetValue(script, inCopy);
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            EngineHost.Wake(copy);
            return (T)(Object)copy;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            EngineHost.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool dead, kept;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        /// <summary>A new object joins the open scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            EngineHost.objects.Add(this);
        }

        internal override bool alive => !dead;
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            EngineHost.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            EngineHost.Wake(this);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Finds active objects only, as in Unity.</summary>
        public static GameObject Find(string name) => EngineHost.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        internal static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.Attach(parent);
            foreach (var component in original.components)
            {
                var clone = component.Clone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour script)
                    script.awoken = script.started = false;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in original.transform)
                Copy(child.gameObject, copy.transform, map);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool alive => gameObject.alive;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>Awake, Start, Update, LateUpdate, OnDestroy and OnTrigger* are found by name (EngineHost).</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => EngineHost.Resume(this, routine);
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class HideInInspector : System.Attribute
    {
    }
}
