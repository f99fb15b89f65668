// Stand-in for the Unity engine's object model and frame loop: game objects with components,
// messages called by name, coroutines, scene loading. Not Unity; just enough of it for the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    /// <summary>The host's side of the engine: scenes, frames, and the objects in play.</summary>
    public static class Engine {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string levelToLoad;
        static long frames;

        /// <summary>Set by Application.Quit; the host's loop ends on it.</summary>
        public static bool quit;

        /// <summary>The objects that are active in the hierarchy, in the order they were made.</summary>
        public static IEnumerable<GameObject> Objects => objects.Where(o => o.activeInHierarchy).ToArray();

        /// <summary>Registers the code that builds a scene, for Application.LoadLevel.</summary>
        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>An object that is not in the scene, to be copied by Instantiate.</summary>
        public static GameObject Prefab(string name) {
            GameObject prefab = new GameObject(name);
            objects.Remove(prefab);
            return prefab;
        }

        /// <summary>Runs one frame: Awake, Start, Update, coroutines, OnGUI, then destroys and loads.</summary>
        public static void Step() {
            Wake(objects.ToArray());
            Behaviour[] behaviours = Running().ToArray();
            foreach (Behaviour b in behaviours.Where(b => !b.started && IsRunning(b))) {
                b.started = true;
                Call(b, "Start");
            }
            foreach (Behaviour b in behaviours.Where(b => b.started && IsRunning(b))) {
                Call(b, "Update");
            }
            // Coroutines here stop only when their behaviour or its object is destroyed; in Unity
            // they also stop when the object is deactivated.
            foreach (Coroutine c in coroutines.ToArray()) {
                if (c.owner.destroyed || c.owner.gameObject.destroyed) {
                    coroutines.Remove(c);
                } else if (c.Ready() && !c.Advance()) {
                    coroutines.Remove(c);
                }
            }
            GUI.labels.Clear();
            foreach (Behaviour b in Running().ToArray()) {
                Call(b, "OnGUI");
            }
            foreach (Object o in destroyQueue) {
                if (o is GameObject go) {
                    Remove(go);
                } else if (o is Component c) {
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                }
            }
            destroyQueue.Clear();
            if (levelToLoad != null) {
                string name = levelToLoad;
                levelToLoad = null;
                foreach (GameObject go in objects.ToArray()) {
                    if (!go.Root().kept) {
                        Remove(go);
                    }
                }
                Application.loadedLevelName = name;
                scenes[name]();
                Wake(objects.ToArray());
            }
            frames++;
            Time.time = frames * Time.deltaTime;
        }

        static IEnumerable<Behaviour> Running() => objects.SelectMany(o => o.components).OfType<Behaviour>().Where(IsRunning);

        static bool IsRunning(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        internal static void Wake(GameObject[] gameObjects) {
            foreach (GameObject go in gameObjects) {
                foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray()) {
                    if (!b.awoken && go.activeInHierarchy && !go.destroyed) {
                        b.awoken = true;
                        Call(b, "Awake");
                    }
                }
            }
        }

        internal static void Destroy(Object o) => destroyQueue.Add(o);

        static void Remove(GameObject go) {
            foreach (GameObject child in objects.Where(o => o.transform.parent == go.transform).ToArray()) {
                Remove(child);
            }
            objects.Remove(go);
            go.destroyed = true;
            foreach (Component c in go.components) {
                c.destroyed = true;
            }
        }

        /// <summary>Calls a message by name, private ones too; an exception is logged and play goes on.</summary>
        internal static void Call(Component target, string message) {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method)) {
                method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                methods[(type, message)] = method;
            }
            try {
                method?.Invoke(target, null);
            } catch (TargetInvocationException e) {
                Debug.LogError(e.InnerException);
            }
        }
    }

    /// <summary>
    /// Unlike Unity's Object, this class does not overload ==, so a destroyed object still compares
    /// unequal to null, and code testing for null sees destroyed objects as present.
    /// </summary>
    public class Object {
        public string name;
        internal bool destroyed;

        public static T Instantiate<T>(T original) where T : Object {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = source.Copy();
            Engine.Wake(new[] { copy });
            if (original is GameObject) {
                return copy as T;
            }
            return copy.components[source.components.IndexOf((Component)(Object)original)] as T;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.Destroy(obj);

        public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).kept = true;
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name) : this(name, true) {
        }

        GameObject(string name, bool withTransform) {
            this.name = name;
            if (withTransform) {
                transform = AddComponent<Transform>();
            }
            Engine.objects.Add(this);
        }

        internal GameObject Copy() {
            // Only this object's components are copied, by MemberwiseClone, and the cloned
            // Transform keeps the original's parent; Unity's Instantiate copies the children as
            // well and gives the clone no parent.
            GameObject copy = new GameObject(name + "(Clone)", false) { activeSelf = activeSelf };
            foreach (Component c in components) {
                c.CopyTo(copy);
            }
            copy.transform = copy.GetComponent<Transform>();
            return copy;
        }

        internal GameObject Root() => transform.parent == null ? this : transform.parent.gameObject.Root();

        /// <summary>
        /// Only the flag changes; Unity would also call OnEnable or OnDisable, and Awake on first
        /// activation, while here Awake waits for the next Engine.Wake.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// Awake is not called here as Unity does for an active object; it runs at the next
        /// Engine.Wake, from Step or Instantiate.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// A message that no component answers is ignored silently; Unity's SendMessage logs an
        /// error by default in that case.
        /// </summary>
        public void SendMessage(string methodName) {
            foreach (Component c in components.ToArray()) {
                Engine.Call(c, methodName);
            }
        }
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        internal void CopyTo(GameObject target) {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = target;
            if (copy is Behaviour b) {
                b.awoken = false;
                b.started = false;
            }
            target.components.Add(copy);
        }
    }

    public class Transform : Component {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;
    }

    public class Behaviour : Component {
        public bool enabled = true;
        internal bool awoken, started;
    }

    public class MonoBehaviour : Behaviour {
        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) {
            Coroutine coroutine = new Coroutine(this, routine);
            if (coroutine.Advance()) {
                Engine.coroutines.Add(coroutine);
            }
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName) {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            return StartCoroutine((IEnumerator)method.Invoke(this, null));
        }
    }

    public class Coroutine {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        float resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
            this.owner = owner;
            this.routine = routine;
        }

        /// <summary>A wait has passed in game time, to the nearest frame; a web request has ended (the frame waits for it).</summary>
        internal bool Ready() {
            if (routine.Current is WWW www) {
                www.Wait();
            }
            return Time.time > resumeAt - Time.deltaTime / 2;
        }

        internal bool Advance() {
            try {
                if (!routine.MoveNext()) {
                    return false;
                }
            } catch (Exception e) {
                Debug.LogError(e);
                return false;
            }
            if (routine.Current is WaitForSeconds wait) {
                resumeAt = Time.time + wait.seconds;
            }
            return true;
        }
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }
}
