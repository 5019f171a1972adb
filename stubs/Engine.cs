// Stand-in for the Unity engine (namespace UnityEngine): objects, components, the lifecycle,
// time, scenes and resources, so that the game's scripts run without the engine. No rendering.
// Host, at the bottom, is the only part that is not the engine's: it lets a program do the
// engine's part (Frame runs one frame, AddScene registers a scene builder, AddAsset registers an
// asset under a Resources path, Press presses a key for the next frame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object equals null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        /// <summary>
        /// Destruction happens at once, with OnDisable and OnDestroy called inside this call,
        /// whereas Unity waits until after the current Update loop before destroying.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject g)
            {
                foreach (var child in g.transform.children.ToArray())
                {
                    Destroy(child.gameObject);
                }
                g.transform.SetParent(null, true);
                Host.scene.Remove(g);
                foreach (var c in g.components.ToArray())
                {
                    Destroy(c);
                }
            }
            else if (obj is Component c && !c.destroyed)
            {
                if (c.gameObject.awoken && c.gameObject.activeSelf)
                {
                    Host.Call(c, "OnDisable");
                }
                Host.Call(c, "OnDestroy");
            }
            obj.destroyed = true;
        }

        // Copies the whole hierarchy with its components' public fields; references that lead
        // inside the copied hierarchy point at the copies.
        public static Object Instantiate(Object original)
        {
            // Only public fields are copied, whereas Unity also copies private fields marked
            // SerializeField and leaves out fields it does not serialise, such as a public field
            // marked NonSerialized.
            var root = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool building = Host.building;
            Host.building = true;
            Clone(root, null, map);
            foreach (var pair in map.Where(p => p.Key is Component))
            {
                foreach (var field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object value = field.GetValue(pair.Key);
                    if (value is Object o && map.ContainsKey(o))
                    {
                        value = map[o];
                    }
                    else if (value is Object[] array)
                    {
                        var copy = (Object[])array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            if (copy[i] is not null && map.ContainsKey(copy[i]))
                            {
                                copy[i] = map[copy[i]];
                            }
                        }
                        value = copy;
                    }
                    field.SetValue(pair.Value, value);
                }
            }
            Host.building = building;
            if (!building)
            {
                foreach (var g in map.Values.OfType<GameObject>())
                {
                    Host.Awaken(g);
                }
            }
            return map[original];
        }

        static void Clone(GameObject from, Transform parent, Dictionary<Object, Object> map)
        {
            var to = new GameObject(from.name) { tag = from.tag, layer = from.layer };
            to.activeSelf = from.activeSelf;
            to.transform.SetParent(parent, true);
            map[from] = to;
            foreach (var c in from.components)
            {
                var copy = c is Transform ? to.transform : (Component)Activator.CreateInstance(c.GetType(), true);
                if (copy != to.transform)
                {
                    to.Add(copy);
                }
                map[c] = copy;
            }
            foreach (var child in from.transform.children)
            {
                Clone(child.gameObject, to.transform, map);
            }
        }

        // Also finds the scene's inactive objects when includeInactive is true.
        public static T[] FindObjectsOfType<T>(bool includeInactive)
        {
            // Each object is tested by its own active flag, so with includeInactive false a child
            // of an inactive parent is still found here, which Unity leaves out.
            return Host.scene.Where(g => includeInactive || g.activeSelf).SelectMany(g => g.GetComponents<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool awoken = !Host.building;
        public Transform transform;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("GameObject")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = Add(new Transform());
            Host.scene.Add(this);
        }

        public bool activeSelf { get; internal set; } = true;

        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Only this object's own behaviours get OnEnable or OnDisable here, and its children are
        /// neither notified nor deactivated, unlike Unity, where they become inactive in the
        /// hierarchy.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value == activeSelf)
            {
                return;
            }
            activeSelf = value;
            if (!awoken)
            {
                Host.Awaken(this);
                return;
            }
            foreach (var c in components.OfType<Behaviour>().Where(b => b.enabled).ToArray())
            {
                Host.Call(c, value ? "OnEnable" : "OnDisable");
            }
        }

        internal T Add<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = Add(new T());
            if (awoken && activeSelf)
            {
                Host.Call(c, "Awake");
                Host.Call(c, "OnEnable");
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>
        /// A method name that no component has is passed over silently here, whereas Unity by
        /// default logs an error when no receiver takes the message.
        /// </summary>
        public void SendMessage(string methodName, params object[] value)
        {
            foreach (var c in components.ToArray())
            {
                Host.Call(c, methodName, value);
            }
        }

        /// <summary>
        /// A tag that is not defined gives an empty array here, where Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.scene.Where(g => g.activeSelf && g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so changing it calls neither OnEnable nor OnDisable, which Unity's
        /// enabled property does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        List<(string method, float due, float rate)> invokes = new List<(string, float, float)>();
        List<IEnumerator> routines = new List<IEnumerator>();

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, -1);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add((methodName, Time.time + time, repeatRate));
        }

        /// <summary>
        /// Every yielded value, a WaitForSeconds included, pauses the routine for one frame only,
        /// and no Coroutine is returned, whereas Unity honours the yield instruction; the first
        /// step runs at once, as in Unity.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add(routine);
            }
        }

        // Runs the due Invokes and resumes the coroutines (each `yield return null` waits a frame).
        internal void Tick()
        {
            foreach (var call in invokes.ToArray().Where(i => i.due <= Time.time))
            {
                invokes.Remove(call);
                if (call.rate >= 0)
                {
                    invokes.Add((call.method, call.due + call.rate, call.rate));
                }
                Host.Call(this, call.method);
            }
            foreach (var routine in routines.ToArray())
            {
                if (!routine.MoveNext())
                {
                    routines.Remove(routine);
                }
            }
        }
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

        public Vector3 up { get { return rotation * Vector3.up; } }

        // Positions stay in world space: a child does not follow its parent's moves.
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            var local = Quaternion.Inverse(rotation) * (point - position);
            return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
        }

        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }
    }

    public static class Time
    {
        public static float deltaTime, unscaledDeltaTime, time;
        public static float timeScale = 1;
    }

    public enum KeyCode
    {
        A,
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Host.down.Contains(key);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and are lost when the program ends, whereas Unity keeps them
        /// between runs.
        /// </summary>
        static Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return prefs.TryGetValue(key, out var v) ? (int)v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return prefs.TryGetValue(key, out var v) ? (float)v : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            prefs[key] = value;
        }

        public static void DeleteAll()
        {
            prefs.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static string loadedLevelName;
    }

    public class ContextMenuAttribute : Attribute
    {
        public ContextMenuAttribute(string itemName)
        {
        }
    }

    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>
        /// Looks only for a GameObject, whereas Unity's untyped Load returns whatever asset lies at
        /// the path.
        /// </summary>
        public static Object Load(string path)
        {
            return Load<GameObject>(path);
        }

        // A registered asset, a text file of the Resources folder beside the program, or else a
        // blank placeholder (missing art) outside every scene.
        public static T Load<T>(string path) where T : Object, new()
        {
            // Unity returns null for a path with no asset of that type.
            if (Host.assets.TryGetValue(path, out var asset) && asset is T found)
            {
                return found;
            }
            var blank = new T { name = path };
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (blank is TextAsset text && File.Exists(file))
            {
                text.text = File.ReadAllText(file);
            }
            Host.scene.Remove(blank as GameObject);
            return blank;
        }
    }

    public static class Host
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static bool building;
        static Dictionary<string, Action> builders = new Dictionary<string, Action>();

        public static void AddScene(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        // The asset and its children leave the scene: they get no lifecycle and no tag search.
        public static void AddAsset(string path, GameObject asset)
        {
            assets[path] = asset;
            foreach (var t in Descendants(asset.transform))
            {
                scene.Remove(t.gameObject);
            }
        }

        static IEnumerable<Transform> Descendants(Transform t)
        {
            return new[] { t }.Concat(t.children.SelectMany(Descendants));
        }

        public static void Press(KeyCode key)
        {
            pressed.Add(key);
        }

        // One frame: Start for new behaviours, Update, due Invokes and coroutines, tweens, then
        // LateUpdate, for active objects and enabled behaviours only.
        public static void Frame(float seconds)
        {
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            (down, pressed) = (pressed, down);
            pressed.Clear();
            var objects = scene.ToArray();
            foreach (var b in Live(objects).Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in Live(objects))
            {
                Call(b, "Update");
            }
            foreach (var b in Live(objects))
            {
                b.Tick();
            }
            DG.Tweening.Tween.Update();
            foreach (var b in Live(objects))
            {
                Call(b, "LateUpdate");
            }
        }

        static IEnumerable<MonoBehaviour> Live(GameObject[] objects)
        {
            return objects.SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>()
                .Where(b => b.enabled && !b.destroyed && b.gameObject.activeSelf);
        }

        // Destroys the loaded scene, lets the scene's builder fill the new one, then wakes it.
        internal static void Load(string sceneName)
        {
            foreach (var g in scene.ToArray())
            {
                Object.Destroy(g);
            }
            DG.Tweening.Tween.all.Clear();
            building = true;
            if (builders.TryGetValue(sceneName, out var build))
            {
                build();
            }
            building = false;
            Application.loadedLevelName = sceneName;
            foreach (var g in scene.ToArray())
            {
                Awaken(g);
            }
        }

        internal static void Awaken(GameObject g)
        {
            if (g.awoken || !g.activeSelf || building)
            {
                return;
            }
            g.awoken = true;
            foreach (var c in g.components.OfType<Behaviour>().ToArray())
            {
                Call(c, "Awake");
                if (c.enabled)
                {
                    Call(c, "OnEnable");
                }
            }
        }

        // Calls the method of that name, private ones too, whose parameters take the arguments.
        internal static bool Call(object target, string method, params object[] args)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (var m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var parameters = m.GetParameters();
                    if (m.Name == method && parameters.Length == args.Length && parameters.Zip(args, (p, a) => a == null || p.ParameterType.IsInstanceOfType(a)).All(x => x))
                    {
                        try
                        {
                            m.Invoke(target, args);
                        }
                        catch (TargetInvocationException e)
                        {
                            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                        }
                        return true;
                    }
                }
            }
            return false;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Loads at once, within this call, whereas Unity completes the load in the next frame; an
        /// unknown name here just empties the scene, where Unity logs an error.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Host.Load(sceneName);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
