// A stand-in for the Unity engine, not the engine: objects, components and behaviours.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.objects.SelectMany(o => o.components).OfType<T>().ToArray();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        /// <summary>
        /// Unity calls Awake and OnEnable on a new component at once. This stub calls nothing until
        /// Host.Frame sends Start.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        // There is no hierarchy here, so the object itself is the only one searched.
        public T GetComponentInChildren<T>()
        {
            return GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; }

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }
    }

    public class MonoBehaviour : Component
    {
        class Routine
        {
            public string name;
            public IEnumerator steps;
            public double due;
            public bool stopped;
        }

        static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();
        readonly List<Routine> routines = new List<Routine>();
        readonly List<(string name, double due)> invokes = new List<(string, double)>();
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            invokes.Add((methodName, Host.time + time));
        }

        public void StartCoroutine(string methodName)
        {
            Routine routine = new Routine { name = methodName, steps = (IEnumerator)Send(methodName) };
            routines.Add(routine);
            Step(routine);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Routine routine in routines.Where(r => r.name == methodName))
            {
                routine.stopped = true;
            }
            routines.RemoveAll(r => r.stopped);
        }

        // Messages are found by name, private ones too.
        internal object Send(string message, params object[] args)
        {
            if (!methods.TryGetValue((GetType(), message), out MethodInfo method))
            {
                method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(GetType(), message)] = method;
            }
            return method?.Invoke(this, method.GetParameters().Length == 0 ? null : args);
        }

        internal void ResumeCoroutines()
        {
            foreach (Routine routine in routines.Where(r => Host.Due(r.due)).ToList())
            {
                if (!routine.stopped)
                {
                    Step(routine);
                }
            }
        }

        internal void CallInvokes()
        {
            foreach ((string name, double due) call in invokes.Where(i => Host.Due(i.due)).ToList())
            {
                invokes.Remove(call);
                Send(call.name);
            }
        }

        void Step(Routine routine)
        {
            if (routine.steps.MoveNext() && !routine.stopped)
            {
                // Only WaitForSeconds can be yielded here. A yield return null, which Unity
                // resumes on the next frame, throws in this stub.
                routine.due = Host.time + ((WaitForSeconds)routine.steps.Current).seconds;
            }
            else
            {
                routines.Remove(routine);
            }
        }
    }
}
