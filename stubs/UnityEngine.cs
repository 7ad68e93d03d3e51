// Stand-in for the Unity engine: objects, components, a hierarchy and coroutines, with no rendering
// and no engine loop; the host calls MonoBehaviour.RunFrame once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<Object> live = new();
        public string name;

        public Object() { live.Add(this); }

        /// <summary>
        /// Checks only for a null reference, while in Unity a destroyed object also converts to
        /// false.
        /// </summary>
        public static implicit operator bool(Object o) => o is not null;

        public static T FindObjectOfType<T>() where T : Object => live.OfType<T>().FirstOrDefault();

        // There is one scene here and it is never unloaded, so every object already lives on.
        public static void DontDestroyOnLoad(Object target) { }

        /// <summary>
        /// Copies the object with its children and components; arrays in the components' fields
        /// are copied too, so editing a copy leaves the original as it was.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            // The copy keeps the original's name, while Unity appends "(Clone)" to the name of an
            // instantiated object.
            var copy = new GameObject(original.name);
            copy.transform.localScale = original.transform.localScale;
            foreach (Transform child in original.transform.children)
                Instantiate(child.gameObject).transform.SetParent(copy.transform);
            foreach (Component component in original.components.Where(c => c is not Transform))
            {
                // Unlike Unity, no Awake runs on the copied components; only AddComponent calls
                // it.
                var clone = (Component)component.MemberwiseClone();
                foreach (FieldInfo field in clone.GetType().GetFields().Where(f => f.FieldType.IsArray))
                    field.SetValue(clone, ((Array)field.GetValue(clone))?.Clone());
                live.Add(clone);
                copy.Attach(clone);
            }
            return copy;
        }

        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            type.GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new();
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        /// <summary>
        /// Only adds this transform to the new parent's child list. Unity also takes it off its
        /// former parent, but here a second call leaves it listed under both.
        /// </summary>
        public void SetParent(Transform parent) => parent.children.Add(this);
    }

    public class MonoBehaviour : Component
    {
        private static readonly List<IEnumerator> running = new();

        /// <summary>Runs the named method, private too, to its first yield; the rest runs frame by frame.</summary>
        public void StartCoroutine(string methodName)
        {
            var routine = (IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null);
            if (Step(routine))
                running.Add(routine);
        }

        /// <summary>Runs one frame of every coroutine; says whether one still runs.</summary>
        public static bool RunFrame()
        {
            foreach (IEnumerator routine in running.ToArray())
                if (!Step(routine))
                    running.Remove(routine);
            return running.Count > 0;
        }

        private static bool Step(IEnumerator routine)
        {
            try
            {
                return routine.Current is CustomYieldInstruction wait && wait.keepWaiting || routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log(e);
                return false;
            }
        }
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly long until;
        public WaitForSecondsRealtime(float time) { until = Stopwatch.GetTimestamp() + (long)(time * Stopwatch.Frequency); }
        public override bool keepWaiting => Stopwatch.GetTimestamp() < until;
    }

    public class ScriptableObject : Object { }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public Material[] materials = new Material[0];
    }

    public class MeshRenderer : Renderer { }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
    }

    public record struct Keyframe(float time, float value);

    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Resources
    {
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Object.live.OfType<T>().ToArray();
    }
}
