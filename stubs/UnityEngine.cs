// Stand-in for the Unity engine (UnityEngine), a host these machines lack: scene objects,
// components and the player loop, with only the members the game's scripts call. The example and
// the tests play the host's part through PlayerLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        static bool Gone(Object o)
        {
            return (object)o == null || o.destroyed;
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            return Gone(a) ? Gone(b) : (object)a == (object)b;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name;
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            return GameObject.scene.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        // The objects of the scene that is loaded.
        public static readonly List<GameObject> scene = new List<GameObject>();
        readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform, so that UI and scene objects are made alike.
            transform = AddComponent<RectTransform>();
            scene.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool active
        {
            get { return activeSelf; }
            set { activeSelf = value; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { name = name, gameObject = this };
            components.Add(component);
            return component;
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        internal void Destroy()
        {
            destroyed = true;
            components.ForEach(component => component.destroyed = true);
        }

        /// <summary>
        /// Calls the method on every behaviour of this object that has it. A text argument is
        /// turned into the parameter's type, a component being looked up by its object's name.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
            {
                MethodInfo method = PlayerLoop.Method(behaviour, methodName);
                if (method == null)
                    continue;
                received = true;
                ParameterInfo[] parameters = method.GetParameters();
                Type type = parameters.Length == 0 ? null : parameters[0].ParameterType;
                object argument = value;
                if (type != null && value is string text && type != typeof(string))
                {
                    GameObject named = Find(text);
                    argument = typeof(Component).IsAssignableFrom(type)
                        ? named?.components.FirstOrDefault(type.IsInstanceOfType)
                        : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
                }
                PlayerLoop.Call(behaviour, method, argument);
            }
            if (!received)
                Console.WriteLine("SendMessage " + methodName + " has no receiver on " + name);
        }

        public static GameObject Find(string name)
        {
            return scene.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return scene.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public AudioSource audio
        {
            get { return GetComponent<AudioSource>(); }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new PlayerLoop.Routine { owner = this, body = routine };
            PlayerLoop.Step(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            PlayerLoop.Stop(coroutine => coroutine == routine);
        }

        public void StopAllCoroutines()
        {
            PlayerLoop.Stop(coroutine => coroutine.owner == this);
        }
    }

    public class Coroutine
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// The engine's frame: Start once, then Update, coroutines, LateUpdate and OnGUI on the enabled
    /// behaviours of active objects, found by name as Unity finds them. Time is simulated.
    /// </summary>
    public static class PlayerLoop
    {
        public const float FrameTime = 1 / 60f;
        static int frame;
        static readonly List<Routine> routines = new List<Routine>();

        internal class Routine : Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float wake;
            public bool stopped;
        }

        /// <summary>
        /// Runs one frame; input, when given, is what the device sends in it (a click, an event).
        /// </summary>
        public static void Frame(Action input = null)
        {
            frame++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            GUI.drawn.Clear();
            Each("Start");
            if (input != null)
                input();
            Each("Update");
            foreach (Routine routine in routines.ToList())
            {
                if (routine.frame < frame && Time.time >= routine.wake)
                    Step(routine);
            }
            Each("LateUpdate");
            Each("OnGUI");
            Input.buttonsDown.Clear();
            Input.touches = new Touch[0];
        }

        /// <summary>
        /// Destroys the loaded scene's objects, as loading another scene does.
        /// </summary>
        public static void Unload()
        {
            GameObject.scene.ForEach(go => go.Destroy());
            GameObject.scene.Clear();
            routines.Clear();
        }

        // A stopped routine is dropped when it would next run.
        internal static void Stop(Predicate<Routine> match)
        {
            routines.FindAll(match).ForEach(routine => routine.stopped = true);
        }

        static void Each(string methodName)
        {
            var behaviours = GameObject.scene.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToList();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (methodName == "Start" ? behaviour.started : !behaviour.started)
                    continue;
                behaviour.started = true;
                MethodInfo method = Method(behaviour, methodName);
                if (method != null)
                    Call(behaviour, method);
            }
        }

        internal static MethodInfo Method(MonoBehaviour behaviour, string methodName)
        {
            return behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        // As in Unity, an exception in a script is logged and the frame goes on.
        internal static void Call(MonoBehaviour behaviour, MethodInfo method, params object[] arguments)
        {
            try
            {
                method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : arguments);
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException);
            }
        }

        static void Log(Exception e)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
        }

        // Runs a coroutine to its next yield and schedules it: null waits for the next frame,
        // WaitForSeconds for that much scaled time. A WWW is done when it is made.
        internal static void Step(Routine routine)
        {
            routines.Remove(routine);
            if (routine.stopped || routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy)
                return;
            try
            {
                if (!routine.body.MoveNext())
                    return;
            }
            catch (Exception e)
            {
                Log(e);
                return;
            }
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.frame = frame;
            routine.wake = Time.time + (wait == null ? 0 : wait.seconds);
            routines.Add(routine);
        }
    }
}
