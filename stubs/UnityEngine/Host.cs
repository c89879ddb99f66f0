// Stand-in for the Unity engine: the host's part, what the engine does around the scripts. It builds
// scenes, wakes and starts scripts, runs frames with a fixed step (keys, plain box physics with
// trigger and collision messages, where a body with a solid box stops against other solid boxes,
// coroutines, Invoke, destroys, scene loads), plays animation clip events and records sounds and
// script exceptions. Written from what the scripts need; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class ClipEvent
        {
            public string parameter;
            public string message;
            public float delay;
            public bool loop;
        }

        class Timer
        {
            public Object owner;
            public double due;
            public float repeat;
            public Action action;
        }

        const double Epsilon = 1e-6;
        // Solid boxes this close touch: a body stops there, and the pair is in contact.
        const float Touch = 1e-3f;
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int holdWake;

        internal static string pendingScene;
        internal static string activeScene;

        public static long frameCount;
        // Names of the clips played, in order.
        public static readonly List<string> sounds = new List<string>();
        // Exceptions thrown by scripts, caught and written to standard error as the engine's console would.
        public static readonly List<string> errors = new List<string>();

        // Empties the world: every object goes, time starts again at 0.
        public static void Reset()
        {
            DestroyAll();
            coroutines.Clear();
            timers.Clear();
            doomed.Clear();
            scenes.Clear();
            sounds.Clear();
            errors.Clear();
            Input.held.Clear();
            Input.heldBefore.Clear();
            pendingScene = null;
            activeScene = null;
            frameCount = 0;
            holdWake = 0;
            Time.now = 0;
            Time.timeScale = 1f;
        }

        static void DestroyAll()
        {
            foreach (GameObject go in objects.ToArray())
            {
                DestroyTree(go);
            }
            contacts.Clear();
        }

        // Objects in the scene and active, the ones that get messages and physics.
        static GameObject[] Live() { return objects.Where(o => !o.prefab && o.activeInHierarchy).ToArray(); }

        // The scene's objects, for a run to look at.
        public static GameObject[] Objects() { return objects.Where(o => !o.prefab).ToArray(); }

        public static void AddScene(string name, Action builder) { scenes[name] = builder; }

        // Loads a registered scene now: the objects of the one before go, then its builder runs.
        public static void LoadScene(string name)
        {
            pendingScene = null;
            DestroyAll();
            activeScene = name;
            Build(scenes[name]);
        }

        // Objects made by the builder wake (Awake) when it ends, in the order made, as at a scene load.
        public static void Build(Action builder)
        {
            holdWake++;
            try
            {
                builder();
            }
            finally
            {
                holdWake--;
            }
            foreach (GameObject go in objects.ToArray())
            {
                Wake(go);
            }
        }

        // Takes the object and its children out of the scene: a prefab gets no messages and no physics.
        public static void MakePrefab(GameObject root)
        {
            root.prefab = true;
            foreach (Transform child in root.transform.children)
            {
                MakePrefab(child.gameObject);
            }
        }

        // When the bool parameter turns true, the message goes to the animator's object after the delay
        // (or every delay seconds while it stays true, for a looping clip), as the game's clips did.
        public static void AddClipEvent(Animator animator, string parameter, string message, float delay, bool loop = false)
        {
            animator.clipEvents.Add(new ClipEvent { parameter = parameter, message = message, delay = delay, loop = loop });
        }

        public static void Frames(int count, params string[] keys)
        {
            for (int i = 0; i < count; i++)
            {
                Frame(keys);
            }
        }

        /// <summary>
        /// Update is the only per-frame message sent here. Unlike Unity, there is no FixedUpdate or
        /// LateUpdate, and physics runs exactly once per frame over Time.deltaTime, where Unity may
        /// run zero or several fixed steps in one frame.
        /// </summary>
        public static void Frame(params string[] keys)
        {
            Input.heldBefore = Input.held;
            Input.held = new HashSet<string>(keys);
            frameCount++;
            Time.now += Time.deltaTime;
            foreach (MonoBehaviour script in Scripts())
            {
                StartOnce(script);
            }
            if (Time.timeScale > 0)
            {
                Physics(Time.deltaTime);
                Resume(true);
            }
            foreach (MonoBehaviour script in Scripts())
            {
                if (script.enabled && script.gameObject.activeInHierarchy && script != null)
                {
                    StartOnce(script);
                    Call(script, "Update");
                }
            }
            Resume(false);
            foreach (Timer timer in timers.ToArray())
            {
                if (!(timer.owner is null) && timer.owner == null)
                {
                    timers.Remove(timer);
                }
                else if (Time.now >= timer.due - Epsilon)
                {
                    if (timer.repeat > 0)
                    {
                        timer.due += timer.repeat;
                    }
                    else
                    {
                        timers.Remove(timer);
                    }
                    timer.action();
                }
            }
            foreach (Object obj in doomed.ToArray())
            {
                DestroyNow(obj);
            }
            doomed.Clear();
            if (pendingScene != null)
            {
                LoadScene(pendingScene);
            }
        }

        static IEnumerable<MonoBehaviour> Scripts()
        {
            return Live().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
        }

        static void StartOnce(MonoBehaviour script)
        {
            if (!script.started && script.awoken && script.enabled && script.gameObject.activeInHierarchy && script != null)
            {
                script.started = true;
                if (Call(script, "Start") is IEnumerator routine)
                {
                    StartCoroutine(script, routine);
                }
            }
        }

        // ---- objects ----

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static Component Add(GameObject go, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = go;
            if (c is Transform t)
            {
                Transform old = go.transform;
                t.localPosition = old.localPosition;
                go.components[go.components.IndexOf(old)] = t;
                go.transform = t;
                return t;
            }
            go.components.Add(c);
            if (c is MonoBehaviour script)
            {
                SerializedDefaults(script);
                Wake(go);
            }
            return c;
        }

        // Array and list fields the inspector shows start empty, not null, as the engine leaves them.
        static void SerializedDefaults(MonoBehaviour script)
        {
            foreach (FieldInfo field in ScriptFields(script.GetType()))
            {
                Type type = field.FieldType;
                if (field.GetValue(script) == null && (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))))
                {
                    field.SetValue(script, type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : Activator.CreateInstance(type));
                }
            }
        }

        static IEnumerable<FieldInfo> ScriptFields(Type type)
        {
            for (; type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(Members | BindingFlags.DeclaredOnly))
                {
                    if (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null)
                    {
                        yield return f;
                    }
                }
            }
        }

        static IEnumerable<FieldInfo> EngineFields(Type type)
        {
            for (; type != typeof(Component) && type != typeof(Transform); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(Members | BindingFlags.DeclaredOnly))
                {
                    yield return f;
                }
            }
        }

        // Awake for scripts of a live, active object that have not had it yet.
        static void Wake(GameObject go)
        {
            if (holdWake > 0 || go.prefab || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour script && !script.awoken && script != null)
                {
                    script.awoken = true;
                    Call(script, "Awake");
                }
                if (c is Animator animator && !animator.live)
                {
                    animator.live = true;
                    foreach (ClipEvent e in animator.clipEvents.Where(e => animator.GetBool(e.parameter)).ToArray())
                    {
                        ClipStarted(animator, e.parameter);
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Wake(child.gameObject);
            }
        }

        /// <summary>
        /// No OnEnable or OnDisable is sent when activity changes, unlike Unity. Deactivating only
        /// drops the coroutines of inactive owners.
        /// </summary>
        internal static void ActiveChanged(GameObject go)
        {
            if (go.activeInHierarchy)
            {
                Wake(go);
            }
            else
            {
                coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
            }
        }

        internal static Object Clone(Object original, Transform parent, bool placed, Vector3 position)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original is GameObject g ? g : ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject root;
            holdWake++;
            try
            {
                root = CloneTree(source, map);
                foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                {
                    if (pair.Key is Component from && !(from is Transform))
                    {
                        IEnumerable<FieldInfo> fields = from is MonoBehaviour ? ScriptFields(from.GetType()) : EngineFields(from.GetType());
                        foreach (FieldInfo field in fields)
                        {
                            field.SetValue(pair.Value, Map(field.GetValue(from), map));
                        }
                        if (pair.Value is Animator animator)
                        {
                            animator.live = false;
                        }
                    }
                }
                root.name = source.name + "(Clone)";
                if (!(parent is null))
                {
                    root.transform.parent = parent;
                    root.transform.localPosition = source.transform.localPosition;
                }
                else
                {
                    root.transform.position = placed ? position : source.transform.position;
                }
            }
            finally
            {
                holdWake--;
            }
            Wake(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            if (source.transform is RectTransform rect)
            {
                Add(copy, typeof(RectTransform));
                ((RectTransform)copy.transform).anchoredPosition = rect.anchoredPosition;
            }
            copy.transform.localPosition = source.transform.localPosition;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    Component made = (Component)Activator.CreateInstance(c.GetType());
                    made.gameObject = copy;
                    copy.components.Add(made);
                    map[c] = made;
                }
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parent = copy.transform;
                childCopy.transform.localPosition = child.localPosition;
            }
            return copy;
        }

        // References into the copied tree point at the copies; arrays, lists and tables are copied.
        static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(Map(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Map(item, map));
                }
                return copy;
            }
            if (value is Dictionary<string, object> table)
            {
                return new Dictionary<string, object>(table);
            }
            return value;
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj is null)
            {
                return;
            }
            if (delay <= 0)
            {
                doomed.Add(obj);
            }
            else
            {
                timers.Add(new Timer { due = Time.now + delay, action = () => doomed.Add(obj) });
            }
        }

        /// <summary>
        /// Destroying sends no OnDisable or OnDestroy, which Unity calls on each script of a
        /// destroyed object.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (!(go.transform.parent is null))
                {
                    go.transform.parent.children.Remove(go.transform);
                }
                DestroyTree(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        // A game object takes its children and components with it.
        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            go.destroyed = true;
            objects.Remove(go);
            coroutines.RemoveAll(c => c.owner.gameObject == go);
        }

        internal static Camera MainCamera()
        {
            foreach (GameObject go in objects)
            {
                // Camera.enabled is not checked here, unlike Unity's Camera.main, which takes only
                // an enabled camera.
                if (!go.prefab && go.activeInHierarchy && go.tag == "MainCamera" && go.GetComponent<Camera>() != null)
                {
                    return go.GetComponent<Camera>();
                }
            }
            return null;
        }

        internal static void Played(AudioClip clip)
        {
            if (clip != null)
            {
                sounds.Add(clip.name);
            }
        }

        internal static void ClipStarted(Animator animator, string parameter)
        {
            foreach (ClipEvent e in animator.clipEvents)
            {
                if (e.parameter == parameter)
                {
                    timers.Add(new Timer
                    {
                        owner = animator,
                        due = Time.now + e.delay,
                        repeat = e.loop ? e.delay : 0,
                        action = () =>
                        {
                            if (animator.enabled && animator.GetBool(parameter))
                            {
                                animator.gameObject.SendMessage(e.message);
                            }
                        }
                    });
                }
            }
        }

        // ---- scripts' messages ----

        // Calls a script's method by name, public or private; what it throws is caught and counted.
        internal static object Call(MonoBehaviour script, string name, params object[] args)
        {
            Type type = script.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethod(name, Members | BindingFlags.DeclaredOnly);
                }
                methods[(type, name)] = method;
            }
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(script, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        static void Report(Exception e)
        {
            errors.Add(e.ToString());
            Console.Error.WriteLine(e);
        }

        internal static void Invoke(MonoBehaviour script, string name, float delay)
        {
            timers.Add(new Timer { owner = script, due = Time.now + delay, action = () => Call(script, name) });
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = owner };
            if (Step(c))
            {
                coroutines.Add(c);
            }
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            coroutines.RemoveAll(c => ReferenceEquals(c.owner, owner));
        }

        // Runs the routine to its next yield; false when it ended or threw.
        static bool Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Report(e);
                return false;
            }
            c.waitingFor = c.routine.Current;
            c.readyFrame = frameCount;
            // Only WaitForSeconds and WaitForFixedUpdate are told apart. Any other yielded value,
            // a Coroutine included, waits one frame, whereas Unity waits for a yielded Coroutine
            // to finish.
            c.readyTime = c.waitingFor is WaitForSeconds wait ? Time.now + wait.seconds : 0;
            return true;
        }

        static void Resume(bool fixedStep)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!coroutines.Contains(c))
                {
                    continue;
                }
                if (c.owner == null)
                {
                    coroutines.Remove(c);
                }
                else if (fixedStep == c.waitingFor is WaitForFixedUpdate && frameCount > c.readyFrame && Time.now >= c.readyTime - Epsilon)
                {
                    if (!Step(c))
                    {
                        coroutines.Remove(c);
                    }
                }
            }
        }

        // ---- physics ----

        static Rigidbody Body(Collider c) { return c.GetComponentInParent<Rigidbody>(); }

        static void Physics(float dt)
        {
            GameObject[] live = Live();
            Collider[] colliders = live.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToArray();
            foreach (GameObject go in live)
            {
                Rigidbody rb = go.GetComponent<Rigidbody>();
                if (rb != null && !rb.isKinematic)
                {
                    Vector3 move = rb.velocity * dt;
                    if ((rb.constraints & RigidbodyConstraints.FreezePositionX) != 0) move.x = 0;
                    if ((rb.constraints & RigidbodyConstraints.FreezePositionY) != 0) move.y = 0;
                    if ((rb.constraints & RigidbodyConstraints.FreezePositionZ) != 0) move.z = 0;
                    Collider own = go.GetComponent<Collider>();
                    if (own != null && own.enabled && !own.isTrigger)
                    {
                        // A solid body stops against other objects' solid boxes, one axis at a time.
                        Collider[] solids = colliders.Where(c => !c.isTrigger && Body(c) != rb).ToArray();
                        float x = Allowed(own, solids, 0, move.x);
                        if (x != move.x) rb.velocity.x = 0;
                        go.transform.position += new Vector3(x, 0, 0);
                        float y = Allowed(own, solids, 1, move.y);
                        if (y != move.y) rb.velocity.y = 0;
                        move = new Vector3(0, y, move.z);
                    }
                    go.transform.position += move;
                }
            }

            var touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody bodyA = Body(a), bodyB = Body(b);
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool interacts = trigger
                        ? bodyA != null || bodyB != null
                        : (bodyA != null && !bodyA.isKinematic) || (bodyB != null && !bodyB.isKinematic);
                    if (!interacts || (bodyA != null && bodyA == bodyB) || !Overlap(a, b, trigger ? 0 : Touch))
                    {
                        continue;
                    }
                    touching.Add((a, b));
                    Send(a, b, trigger, contacts.Contains((a, b)) ? "Stay" : "Enter");
                }
            }
            foreach ((Collider a, Collider b) in contacts)
            {
                if (!touching.Contains((a, b)) && Live(a) && Live(b))
                {
                    Send(a, b, a.isTrigger || b.isTrigger, "Exit");
                }
            }
            contacts = touching;
        }

        static bool Live(Collider c) { return c != null && c.enabled && c.gameObject.activeInHierarchy; }

        // Boxes overlap, or for slack > 0 come within slack of each other (solid boxes touching are in contact).
        static bool Overlap(Collider a, Collider b, float slack)
        {
            Vector3 minA, maxA, minB, maxB;
            Bounds(a, out minA, out maxA);
            Bounds(b, out minB, out maxB);
            return Within(minA, maxA, minB, maxB, 0, slack) && Within(minA, maxA, minB, maxB, 1, slack) && Within(minA, maxA, minB, maxB, 2, slack);
        }

        // The two boxes' spans on axis k overlap, widened by slack (or narrowed, for slack < 0).
        static bool Within(Vector3 minA, Vector3 maxA, Vector3 minB, Vector3 maxB, int k, float slack)
        {
            return Axis(minA, k) < Axis(maxB, k) + slack && Axis(minB, k) < Axis(maxA, k) + slack;
        }

        static float Axis(Vector3 v, int k) { return k == 0 ? v.x : k == 1 ? v.y : v.z; }

        // How far the box may go along the axis before it meets one of the solids lying across its way.
        static float Allowed(Collider self, Collider[] solids, int axis, float step)
        {
            Vector3 min, max, otherMin, otherMax;
            Bounds(self, out min, out max);
            foreach (Collider other in solids)
            {
                Bounds(other, out otherMin, out otherMax);
                bool across = true;
                for (int k = 0; k < 3; k++)
                {
                    across &= k == axis || Within(min, max, otherMin, otherMax, k, -Touch);
                }
                if (across && step > 0 && Axis(max, axis) <= Axis(otherMin, axis) + Touch)
                {
                    step = Math.Min(step, Math.Max(0, Axis(otherMin, axis) - Axis(max, axis)));
                }
                else if (across && step < 0 && Axis(min, axis) >= Axis(otherMax, axis) - Touch)
                {
                    step = Math.Max(step, Math.Min(0, Axis(otherMax, axis) - Axis(min, axis)));
                }
            }
            return step;
        }

        static void Bounds(Collider c, out Vector3 min, out Vector3 max)
        {
            // The transform's rotation and scale are ignored, and any collider that is not a box
            // counts as a unit cube. Unity's colliders follow both rotation and scale.
            var box = c as BoxCollider;
            Vector3 centre = c.transform.position + (box == null ? Vector3.zero : box.center);
            Vector3 half = (box == null ? new Vector3(1, 1, 1) : box.size) * 0.5f;
            min = centre - half;
            max = centre + half;
        }

        // Every script of each collider's own object gets the message, enabled or not.
        static void Send(Collider a, Collider b, bool trigger, string phase)
        {
            string name = (trigger ? "OnTrigger" : "OnCollision") + phase;
            foreach ((Collider self, Collider other) in new[] { (a, b), (b, a) })
            {
                if (!self.gameObject.activeInHierarchy || self.gameObject.destroyed)
                {
                    continue;
                }
                object argument = trigger ? other : new Collision { gameObject = other.gameObject };
                foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
                {
                    Call(script, name, argument);
                }
            }
        }
    }
}
