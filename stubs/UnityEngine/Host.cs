// Stand-in for the Unity player loop: the one scene, the lifecycle calls (Awake, OnEnable, Start,
// Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy), coroutines, scene loads, the pointer
// input that Unity's EventSystem would deliver and the trigger calls of its physics. The example and the tests call it to run frames.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<float, Action>> delayed = new List<KeyValuePair<float, Action>>();
        static readonly List<GameObject> detach = new List<GameObject>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static readonly FrameContext context = new FrameContext();
        static bool unloadPending;

        public static int frameCount { get; private set; }
        /// <summary>The scene most recently asked for by Application.LoadLevelAsync.</summary>
        public static string LoadedScene { get; private set; }
        /// <summary>Every URL that Application.OpenURL was given, in order.</summary>
        public static readonly List<string> OpenedURLs = new List<string>();

        /// <summary>Empties the scene and the engine's state, as a fresh player start.</summary>
        public static void Reset()
        {
            // Clears the objects without OnDisable or OnDestroy, unlike a Unity player shutting
            // down, which calls both.
            foreach (GameObject go in roots.ToArray()) DestroyTree(go, false);
            roots.Clear(); behaviours.Clear(); coroutines.Clear(); delayed.Clear(); detach.Clear();
            unloadPending = false; LoadedScene = null; OpenedURLs.Clear(); frameCount = 0;
            Time.time = 0; Time.deltaTime = 0;
            Input.Reset();
            Application.ResetDefaults();
            PlayerPrefs.Reload();
            AndroidJavaObject.Calls.Clear(); AndroidJavaObject.Answers.Clear();
        }

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Frame(float dt = 1f / 30f)
        {
            using (Enter())
            {
                frameCount++;
                Time.deltaTime = dt;
                Time.time += dt;
                // Only unloads: objects not kept on load are destroyed at the start of the next
                // frame and nothing of the requested scene is loaded, while Unity builds the new
                // scene's objects.
                if (unloadPending)
                {
                    unloadPending = false;
                    foreach (GameObject go in roots.ToArray()) if (!go.keptOnLoad) DestroyGameObject(go);
                }
                MonoBehaviour[] list = behaviours.ToArray();
                foreach (MonoBehaviour mb in list)
                    if (!mb.destroyed && !mb.started && mb.isActiveAndEnabled) { mb.started = true; Call(mb, "Start"); }
                // FixedUpdate runs exactly once per frame whatever dt is, whereas Unity runs it
                // zero or more times on its fixed timestep.
                foreach (string step in new[] { "FixedUpdate", "Update" })
                    foreach (MonoBehaviour mb in list)
                        if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Call(mb, step);
                foreach (Coroutine co in coroutines.ToArray())
                {
                    if (co.done || co.owner.destroyed) { co.done = true; continue; }
                    if (co.lastFrame != frameCount && Ready(co)) Step(co);
                }
                coroutines.RemoveAll(c => c.done);
                foreach (MonoBehaviour mb in list)
                    if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Call(mb, "LateUpdate");
                foreach (KeyValuePair<float, Action> d in delayed.ToArray())
                    if (Time.time >= d.Key) { delayed.Remove(d); d.Value(); }
                context.Drain();
                foreach (GameObject go in detach.ToArray())
                {
                    if (go.transform.parentField != null) go.transform.parentField.children.Remove(go.transform);
                    roots.Remove(go);
                }
                detach.Clear();
                behaviours.RemoveAll(b => b.destroyed);
                Input.EndFrame();
            }
        }

        /// <summary>Runs frames of dt seconds until the given game time has passed.</summary>
        public static void Run(float seconds, float dt = 1f / 30f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += dt) Frame(dt);
        }

        /// <summary>
        /// Runs frames until the condition holds, giving real time to awaited delays and web
        /// requests; false if it does not hold within the real seconds given.
        /// </summary>
        public static bool Until(Func<bool> condition, float realSeconds = 10f)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(realSeconds);
            while (DateTime.UtcNow < end)
            {
                if (condition()) return true;
                Frame();
                Thread.Sleep(2);
            }
            return condition();
        }

        /// <summary>
        /// The object at a path from a root, as a scene file would hold it: missing objects on the
        /// path are made, and the components are added to the last one.
        /// </summary>
        public static GameObject Make(string path, params Type[] components)
        {
            Transform parent = null;
            foreach (string part in path.Split('/'))
            {
                Transform next = parent == null ? GameObject.Find(part)?.transform : parent.Find(part);
                if (next == null)
                {
                    next = new GameObject(part).transform;
                    next.SetParent(parent, false);
                }
                parent = next;
            }
            foreach (Type t in components) parent.gameObject.AddComponent(t);
            return parent.gameObject;
        }

        // Pointer input, delivered as Unity's EventSystem does after its raycast.
        public static void Tap(GameObject go) { Press(go); Release(go); Send(go, Pointer(go), ExecuteEvents.pointerClickHandler); }
        public static void Press(GameObject go)
        {
            Input.Press(go.transform.position);
            Send(go, Pointer(go), ExecuteEvents.pointerDownHandler);
        }
        public static void Release(GameObject go)
        {
            Send(go, Pointer(go), ExecuteEvents.pointerUpHandler);
        }
        /// <summary>A drag from one screen point to another in the given number of moves.</summary>
        public static void Drag(GameObject go, Vector2 from, Vector2 to, int moves = 4)
        {
            Input.Press(from);
            Send(go, Pointer(go), ExecuteEvents.pointerDownHandler);
            // OnBeginDrag comes before any movement here; Unity sends it once the pointer has
            // moved past the drag threshold.
            Send(go, Pointer(go), ExecuteEvents.beginDragHandler);
            for (int i = 1; i <= moves; i++)
            {
                Vector2 last = Input.mousePosition;
                Input.mousePosition = Vector2.Lerp(from, to, (float)i / moves);
                PointerEventData data = Pointer(go);
                data.delta = (Vector2)Input.mousePosition - last;
                Send(go, data, ExecuteEvents.dragHandler);
                Frame();
            }
            Send(go, Pointer(go), ExecuteEvents.pointerUpHandler);
            Send(go, Pointer(go), ExecuteEvents.endDragHandler);
        }
        /// <summary>Calls OnTriggerEnter on the object's scripts, where Unity's physics would.</summary>
        public static void TriggerEnter(GameObject go, Collider other)
        {
            // Only the given object hears of the contact, while Unity's physics also calls
            // OnTriggerEnter on the other collider's object.
            using (Enter()) go.SendMessage("OnTriggerEnter", other);
        }
        /// <summary>Calls OnTriggerExit on the object's scripts, where Unity's physics would.</summary>
        public static void TriggerExit(GameObject go, Collider other)
        {
            using (Enter()) go.SendMessage("OnTriggerExit", other);
        }

        static PointerEventData Pointer(GameObject go)
        {
            PointerEventData data = new PointerEventData(EventSystem.current);
            data.position = Input.mousePosition;
            data.pointerPress = go;
            return data;
        }
        static void Send<T>(GameObject go, BaseEventData data, ExecuteEvents.EventFunction<T> f) where T : IEventSystemHandler
        {
            using (Enter()) ExecuteEvents.Execute(go, data, f);
        }

        // The scene.
        internal static void AddRoot(GameObject go) { if (!go.isAsset && !roots.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }
        internal static IEnumerable<GameObject> Roots()
        {
            foreach (GameObject go in roots.ToArray()) if (!go.destroyed) yield return go;
        }
        internal static IEnumerable<GameObject> AllSceneObjects()
        {
            foreach (GameObject root in Roots())
                foreach (Transform t in root.transform.GetComponentsInChildren<Transform>(true)) yield return t.gameObject;
        }
        internal static void RequestScene(string name)
        {
            LoadedScene = name;
            unloadPending = true;
        }

        // The lifecycle.
        internal static void GiveEmptyValues(Component c)
        {
            foreach (FieldInfo f in Object.SerializedFields(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                Type t = f.FieldType;
                // Fields of other serializable class types stay null here, whereas Unity's
                // serializer also gives them new instances.
                if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        internal static void Activate(Component c)
        {
            if (!(c is Behaviour b) || b.destroyed) return;
            if (!b.awoken)
            {
                b.awoken = true;
                if (b is MonoBehaviour mb) behaviours.Add(mb);
                Call(b, "Awake");
            }
            if (b.enabledField && b.gameObject.activeInHierarchy && !b.destroyed) CallEnable(b);
        }
        internal static void CallEnable(Behaviour b)
        {
            if (b.enableCalled) return;
            b.enableCalled = true;
            Call(b, "OnEnable");
        }
        internal static void CallDisable(Behaviour b)
        {
            if (!b.enableCalled) return;
            b.enableCalled = false;
            Call(b, "OnDisable");
        }

        internal static void ActivateNew(GameObject go) { if (go.activeInHierarchy) ActivateTree(go); }

        internal static void ActivationChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (was == now) return;
            using (Enter())
            {
                if (now) ActivateTree(go); else DeactivateTree(go);
            }
        }
        static void ActivateTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) Activate(c);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf && !child.destroyed) ActivateTree(child.gameObject);
        }
        static void DeactivateTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is Behaviour b)
                {
                    CallDisable(b);
                    if (b is MonoBehaviour mb) StopCoroutines(mb);
                }
            foreach (Transform child in go.transform.children.ToArray()) DeactivateTree(child.gameObject);
        }

        internal static void DestroyGameObject(GameObject go)
        {
            if (go.destroyed) return;
            using (Enter())
            {
                // OnDisable and OnDestroy run at once and the objects count as destroyed straight
                // away, whereas Unity defers destruction and these calls until after the current
                // Update loop.
                if (go.activeInHierarchy) DeactivateTree(go);
                DestroyTree(go, true);
            }
            detach.Add(go);
        }
        static void DestroyTree(GameObject go, bool callbacks)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (callbacks && c is Behaviour b && b.awoken && !b.destroyed) Call(b, "OnDestroy");
                c.destroyed = true;
            }
            go.destroyed = true;
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject, callbacks);
        }
        internal static void DestroyComponent(Component c)
        {
            // Destroying a Transform is silently ignored; Unity refuses it with an error message.
            if (c is Transform) return;
            if (c is Behaviour b)
            {
                using (Enter())
                {
                    CallDisable(b);
                    if (b.awoken) Call(b, "OnDestroy");
                }
            }
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }
        internal static void DestroyLater(Object obj, float t) { delayed.Add(new KeyValuePair<float, Action>(Time.time + t, () => Object.Destroy(obj))); }

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            string key = type.FullName + ":" + name + ":" + parameters;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == parameters && !m.IsGenericMethod) { found = m; break; }
                if (found != null) break;
            }
            methods[key] = found;
            return found;
        }
        internal static object Invoke(MethodInfo m, object target, object[] args)
        {
            return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
        static void Call(Behaviour b, string name)
        {
            MethodInfo m = FindMethod(b.GetType(), name, 0);
            if (m == null) return;
            // Exceptions from scripts propagate out of the frame, since the call does not wrap
            // them; Unity logs a script's exception and goes on with the frame.
            object result = Invoke(m, b, null);
            // Any lifecycle method returning an IEnumerator becomes a coroutine here; in Unity,
            // Awake and Update cannot be coroutines.
            if (result is IEnumerator routine && b is MonoBehaviour mb) StartCoroutine(mb, routine);
        }

        // Coroutines.
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            using (Enter()) Step(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }
        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines) if (co.owner == (object)owner) co.done = true;
        }
        static bool Ready(Coroutine co)
        {
            object w = co.waitFor;
            if (w is WaitForSeconds) return Time.time >= co.resumeAt - 1e-4f;
            if (w is CustomYieldInstruction c) return !c.keepWaiting;
            if (w is Coroutine other) return other.done;
            if (w is AsyncOperation op) return op.isDone;
            return true;
        }
        static void Step(Coroutine co)
        {
            co.lastFrame = frameCount;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                if (!top.MoveNext())
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { co.stack.Push(nested); continue; }
                co.waitFor = y;
                if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                return;
            }
        }

        // await continuations run inside frames, as on Unity's main thread.
        sealed class FrameContext : SynchronizationContext
        {
            readonly ConcurrentQueue<KeyValuePair<SendOrPostCallback, object>> queue = new ConcurrentQueue<KeyValuePair<SendOrPostCallback, object>>();
            public override void Post(SendOrPostCallback d, object state) { queue.Enqueue(new KeyValuePair<SendOrPostCallback, object>(d, state)); }
            public override void Send(SendOrPostCallback d, object state) { d(state); }
            public void Drain()
            {
                int n = queue.Count;
                while (n-- > 0 && queue.TryDequeue(out KeyValuePair<SendOrPostCallback, object> item)) item.Key(item.Value);
            }
        }
        sealed class Scope : IDisposable
        {
            readonly SynchronizationContext previous = SynchronizationContext.Current;
            public Scope() { SynchronizationContext.SetSynchronizationContext(context); }
            public void Dispose() { SynchronizationContext.SetSynchronizationContext(previous); }
        }
        /// <summary>Makes this thread the game's main thread until the returned scope ends.</summary>
        public static IDisposable Enter() { return new Scope(); }
    }
}
