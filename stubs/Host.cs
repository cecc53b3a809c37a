// The host's part of the engine stand-in (not Unity API; used by the start and the tests): the
// scene's objects, the frame loop, scene builders, prefabs and assets, input for the next frame,
// and PlayerPrefs loaded from and written to a file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Object = UnityEngine.Object;

namespace UnityHost
{
    public static class Host
    {
        public const float FrameSeconds = 0.02f;
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static string PendingScene;
        public static int Exceptions;

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }
        public static void RegisterAsset(string name, Object asset) { assets[name] = asset; }

        // A registered asset, else a blank placeholder object kept out of the scene.
        public static Object Asset(string name)
        {
            return assets.TryGetValue(name, out Object asset) ? asset : Prefab(new GameObject(name));
        }

        // Takes an object and its children out of the scene, to serve as a template for Instantiate.
        public static GameObject Prefab(GameObject go)
        {
            foreach (GameObject o in Tree(go)) Objects.Remove(o);
            return go;
        }

        public static GameObject FindAny(string name) { return Objects.FirstOrDefault(o => o.name == name); }

        public static void Reset()
        {
            ClearScene();
            PlayerPrefs.DeleteAll();
            CrossPlatformInputManager.axes.Clear();
            Time.timeScale = 1f;
            Time.frameCount = 0;
            PendingScene = null;
            Exceptions = 0;
        }

        public static void LoadScene(string name)
        {
            ClearScene();
            scenes[name]();
        }

        static void ClearScene()
        {
            foreach (GameObject o in Objects.ToList()) MarkDestroyed(o);
            Objects.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            touching.Clear();
            Input.nextTouches = new Touch[0];
            Input.keysDown.Clear();
        }

        public static void AddTouch(TouchPhase phase, float x, float y)
        {
            Input.nextTouches = Input.nextTouches.Append(new Touch { phase = phase, position = new Vector2(x, y) }).ToArray();
        }

        public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameSeconds); i++) Frame();
        }

        /// <summary>
        /// Unlike Unity, Awake runs at the first frame after an object enters the scene, not during
        /// Instantiate or scene load. FixedUpdate runs exactly once a frame, or not at all while
        /// timeScale is 0, rather than as many fixed steps as the elapsed time needs.
        /// </summary>
        public static void Frame()
        {
            List<MonoBehaviour> behaviours = Objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour mb in behaviours)
            {
                if (mb.awake || mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
                mb.awake = true;
                Call(mb, "Awake");
                if (mb.enabled) Call(mb, "OnEnable");
            }
            foreach (MonoBehaviour mb in behaviours)
            {
                if (!mb.awake || mb.started || !Live(mb)) continue;
                mb.started = true;
                Call(mb, "Start");
            }
            if (Time.timeScale != 0)
            {
                foreach (MonoBehaviour mb in behaviours) if (mb.started && Live(mb)) Call(mb, "FixedUpdate");
                PhysicsStep();
            }
            foreach (MonoBehaviour mb in behaviours) if (mb.started && Live(mb)) Call(mb, "Update");
            foreach (NavMeshAgent agent in Objects.SelectMany(o => o.components).OfType<NavMeshAgent>().ToList())
                if (agent.isActiveAndEnabled) agent.Tick();
            // Unlike Unity, a coroutine keeps running while its GameObject is inactive, and only
            // destroying the owner stops it.
            foreach (Coroutine co in coroutines.ToList())
                if (co.owner.destroyed || !Step(co)) coroutines.Remove(co);
            foreach (MonoBehaviour mb in behaviours) if (mb.started && Live(mb)) Call(mb, "OnPreCull");
            foreach (Object o in toDestroy.ToList()) MarkDestroyed(o);
            toDestroy.Clear();
            Input.nextTouches = new Touch[0];
            Input.keysDown.Clear();
            if (PendingScene != null)
            {
                string name = PendingScene;
                PendingScene = null;
                LoadScene(name);
            }
            Time.frameCount++;
        }

        static bool Live(Behaviour b) { return !b.destroyed && b.isActiveAndEnabled; }

        internal static void AddToScene(GameObject go)
        {
            foreach (GameObject o in Tree(go)) if (!Objects.Contains(o)) Objects.Add(o);
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject o in Tree(child.gameObject)) yield return o;
        }

        internal static void Destroy(Object obj) { if (obj != null) toDestroy.Add(obj); }

        /// <summary>
        /// Unlike Unity, destroyed components get no OnDisable or OnDestroy message.
        /// </summary>
        static void MarkDestroyed(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (GameObject o in Tree(go).ToList())
                {
                    o.destroyed = true;
                    foreach (Component c in o.components) c.destroyed = true;
                    Objects.Remove(o);
                }
                go.transform.parent = null;
            }
            else
            {
                if (obj is Component c) c.gameObject.components.Remove(c);
                obj.destroyed = true;
            }
        }

        // A deep copy of the hierarchy; references that point inside the original are pointed at
        // the copy's counterparts.
        internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = CopyTree(source, map);
            foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(c, Remap(f.GetValue(c), map));
            return copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var t = (Transform)Activator.CreateInstance(source.transform.GetType(), true);
            var copy = new GameObject(source.name, t) { tag = source.tag, active = source.active };
            t.position = source.transform.position;
            t.rotation = source.transform.rotation;
            t.localScale = source.transform.localScale;
            if (t is RectTransform rt) rt.anchoredPosition = ((RectTransform)source.transform).anchoredPosition;
            map[source] = copy;
            map[source.transform] = t;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var k = (Component)c.Clone();
                k.gameObject = copy;
                k.awake = k.started = false;
                copy.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.parent = t;
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object n) ? n : o;
            if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType
                && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            return methods[(type, name)] = found;
        }

        // A Unity message: the method of that name, public or not, with the argument if it takes one.
        internal static void Call(Component target, string name, object arg = null)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null) return;
            try
            {
                object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine) StartCoroutine((MonoBehaviour)target, routine);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        public static void Report(Exception e)
        {
            Exceptions++;
            Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            if (Step(co)) coroutines.Add(co);
            return co;
        }

        // Runs the coroutine on to its next yield once its wait (in scaled time) is over.
        static bool Step(Coroutine co)
        {
            if (co.wait > 0)
            {
                co.wait -= Time.deltaTime;
                if (co.wait > 1e-4f) return true;
            }
            try
            {
                if (!co.routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Report(e);
                return false;
            }
            // Only WaitForSeconds delays a coroutine here. Any other yielded value, a Coroutine
            // included, resumes on the next frame, whereas Unity waits for a yielded Coroutine to
            // finish.
            co.wait = co.routine.Current is WaitForSeconds w ? w.seconds : 0;
            return true;
        }

        internal static List<Collider> Colliders()
        {
            return Objects.SelectMany(o => o.components).OfType<Collider>().Where(c => c.live).ToList();
        }

        internal static bool SameTree(Component a, Component b) { return Root(a.transform) == Root(b.transform); }
        static Transform Root(Transform t) { return t.parent == null ? t : Root(t.parent); }

        static void Send(Collider to, string message, object arg)
        {
            foreach (MonoBehaviour mb in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (Live(mb)) Call(mb, message, arg);
        }

        /// <summary>
        /// Bodies move by their velocity and gravity, but unlike Unity, overlapping colliders are
        /// never pushed apart. OnTriggerStay, OnCollisionStay and OnCollisionExit are never sent.
        /// </summary>
        static void PhysicsStep()
        {
            foreach (Rigidbody rb in Objects.SelectMany(o => o.components).OfType<Rigidbody>().ToList())
            {
                if (rb.isKinematic || !rb.gameObject.activeInHierarchy) continue;
                if (rb.useGravity) rb.velocity += Vector3.down * 9.81f * Time.deltaTime;
                rb.transform.position += rb.velocity * Time.deltaTime;
            }
            List<Collider> cols = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if (SameTree(a, b) || !a.Overlaps(b.min, b.max)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)) || !a.live || !b.live) continue;
                    // Unlike Unity, trigger messages are sent even when neither collider has a
                    // Rigidbody.
                    if (a.isTrigger || b.isTrigger)
                    {
                        Send(a, "OnTriggerEnter", b);
                        Send(b, "OnTriggerEnter", a);
                        continue;
                    }
                    Rigidbody ra = a.GetComponent<Rigidbody>(), rb = b.GetComponent<Rigidbody>();
                    if (ra == null && rb == null) continue;
                    Vector3 v = (ra == null ? Vector3.zero : ra.velocity) - (rb == null ? Vector3.zero : rb.velocity);
                    Send(a, "OnCollisionEnter", new Collision { gameObject = b.gameObject, collider = b, relativeVelocity = v });
                    Send(b, "OnCollisionEnter", new Collision { gameObject = a.gameObject, collider = a, relativeVelocity = -v });
                }
            foreach ((Collider a, Collider b) in touching)
                if (!now.Contains((a, b)) && a.live && b.live && (a.isTrigger || b.isTrigger))
                {
                    Send(a, "OnTriggerExit", b);
                    Send(b, "OnTriggerExit", a);
                }
            touching = now;
        }

        /// <summary>
        /// Unlike Unity, which writes PlayerPrefs to disk itself, the values reach a file only
        /// through SavePrefs and come back only through LoadPrefs. The file holds one tab-separated
        /// key, type and value per line, and a line with fewer than three fields is skipped.
        /// </summary>
        public static void LoadPrefs(string path)
        {
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] p = line.Split('\t', 3);
                if (p.Length < 3) continue;
                if (p[1] == "int") PlayerPrefs.SetInt(p[0], int.Parse(p[2], CultureInfo.InvariantCulture));
                else if (p[1] == "float") PlayerPrefs.SetFloat(p[0], float.Parse(p[2], CultureInfo.InvariantCulture));
                else PlayerPrefs.SetString(p[0], p[2]);
            }
        }

        public static void SavePrefs(string path)
        {
            File.WriteAllLines(path, PlayerPrefs.values.Select(kv =>
                kv.Key + "\t" + (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t"
                + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
        }
    }
}
