// Stand-in for the Unity engine: the player loop, which a host or a test drives.
//   EngineLoop.Frame()    one frame: time advances 1/60 s x timeScale; Start for new scripts,
//                         FixedUpdate, Update, Physics.StepWorld(), Invoke and coroutines, LateUpdate,
//                         due Destroy calls, end-of-frame coroutines; then the frame's input is cleared.
//   EngineLoop.Frames(n)  n frames.
//   EngineLoop.QuitRequested             set by Application.Quit() (which sends OnApplicationQuit).
//   EngineLoop.SendApplicationPause(b)   sends OnApplicationPause(b).
//   internal: AllLive<T>() (components of live objects, inactive ones too), Activate(root) (bring an
//   asset hierarchy to life in place), UnloadScene() (destroy the scene's roots, not DontDestroyOnLoad).
// Messages are found by reflection at any access level; an exception in one is logged, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, double>> s_PendingDestroy = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> s_Methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

        class InvokeEntry { public MonoBehaviour owner; public string method; public double due; public float repeat; }

        public static bool QuitRequested { get; set; }

        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

        /// <summary>
        /// The frame has no rendering or OnGUI stage, unlike Unity's player loop.
        /// </summary>
        public static void Frame()
        {
            Time.Advance();
            RunStarts();
            // FixedUpdate runs exactly once per frame here, while Unity runs it once for each
            // fixed timestep that fits in the elapsed time, which can be zero times or several.
            ForEachScript("FixedUpdate");
            ForEachScript("Update");
            // Physics, with its trigger and collision messages, steps after Update here, while in
            // Unity it steps right after FixedUpdate and before Update.
            Physics.StepWorld();
            RunInvokes();
            RunCoroutines(false);
            ForEachScript("LateUpdate");
            RunDestroys();
            RunCoroutines(true);
            Input.EndFrame();
        }

        // ---- registry ----

        internal static void Register(GameObject go) { s_Objects.Add(go); }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (var go in s_Objects.ToArray())
                if (!go.m_Destroyed && !go.InAsset) yield return go;
        }

        internal static IEnumerable<T> AllLive<T>() where T : Component
        {
            foreach (var go in LiveObjects())
                foreach (var c in go.m_Components.ToArray())
                    if (!c.m_Destroyed && c is T t) yield return t;
        }

        internal static IEnumerable<Object> FindLive(Type type)
        {
            foreach (var go in LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) { yield return go; continue; }
                foreach (var c in go.m_Components.ToArray())
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        static List<MonoBehaviour> Scripts(bool activeOnly)
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in LiveObjects())
            {
                if (activeOnly && !go.activeInHierarchy) continue;
                foreach (var c in go.m_Components)
                    if (c is MonoBehaviour mb && !mb.m_Destroyed) list.Add(mb);
            }
            return list;
        }

        // ---- messages ----

        static MethodInfo[] Methods(Type type, string name)
        {
            var key = new KeyValuePair<Type, string>(type, name);
            if (s_Methods.TryGetValue(key, out var found)) return found;
            var list = new List<MethodInfo>();
            var seen = new HashSet<int>();
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1 && seen.Add(m.GetParameters().Length))
                        list.Add(m);
            return s_Methods[key] = list.ToArray();
        }

        static MethodInfo Pick(Type type, string name, bool withArg)
        {
            MethodInfo none = null;
            foreach (var m in Methods(type, name))
            {
                int n = m.GetParameters().Length;
                if (withArg && n == 1) return m;
                if (n == 0) none = m;
            }
            return none;
        }

        internal static bool HasMessage(MonoBehaviour mb, string name) { return Pick(mb.GetType(), name, false) != null; }

        // Calls a method by name (with one argument when hasArg, else without); returns its result.
        internal static object CallMethod(MonoBehaviour mb, string name, object arg, bool hasArg)
        {
            var m = Pick(mb.GetType(), name, hasArg);
            if (m == null) return null;
            try { return m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        static void Send(MonoBehaviour mb, string name) { CallMethod(mb, name, null, false); }

        internal static bool SendToObject(GameObject go, string name, object value)
        {
            if (!go.activeInHierarchy) return false;
            bool any = false;
            foreach (var c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.m_Destroyed || Pick(mb.GetType(), name, value != null) == null) continue;
                any = true;
                CallMethod(mb, name, value, value != null);
            }
            return any;
        }

        public static void SendApplicationPause(bool paused)
        {
            foreach (var mb in Scripts(true)) if (!mb.m_Destroyed && mb.m_Awoken) CallMethod(mb, "OnApplicationPause", paused, true);
        }

        internal static void SendApplicationQuit()
        {
            QuitRequested = true;
            foreach (var mb in Scripts(false)) if (!mb.m_Destroyed && mb.m_Awoken) Send(mb, "OnApplicationQuit");
        }

        // ---- lifecycle ----

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Send(mb, "Awake");
            }
            if (mb.m_Enabled && !mb.m_OnEnableCalled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
            {
                mb.m_OnEnableCalled = true;
                Send(mb, "OnEnable");
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_OnEnableCalled) return;
            mb.m_OnEnableCalled = false;
            Send(mb, "OnDisable");
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && c.m_GameObject.activeInHierarchy) Wake(mb);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy) return;
            if (mb.m_Enabled) Wake(mb); else Disable(mb);
        }

        internal static void ActivationChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive) return;
            if (now) ActivateTree(go); else DeactivateTree(go);
        }

        internal static void ActivateTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed && go.activeInHierarchy) Wake(mb);
            foreach (var child in go.transform.m_Children.ToArray()) ActivateTree(child.m_GameObject);
        }

        static void DeactivateTree(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed)
                {
                    StopCoroutines(mb, x => true);
                    Disable(mb);
                }
            foreach (var child in go.transform.m_Children.ToArray()) DeactivateTree(child.m_GameObject);
        }

        // Brings an asset hierarchy (a scene being loaded) to life in place.
        internal static void Activate(GameObject root)
        {
            if (!root.isAsset) return;
            root.isAsset = false;
            ActivationChanged(root, false);
        }

        // Destroys every live root object not kept by DontDestroyOnLoad, at once.
        internal static void UnloadScene()
        {
            foreach (var go in s_Objects.ToArray())
                if (!go.m_Destroyed && go.transform.m_Parent == null && !go.isAsset && !go.m_DontDestroy) DestroyNow(go);
            Time.s_LevelLoadTime = Time.s_Time;
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                bool any = false;
                foreach (var mb in Scripts(true))
                {
                    if (mb.m_Started || mb.m_Destroyed || !mb.m_OnEnableCalled || !mb.isActiveAndEnabled) continue;
                    mb.m_Started = true;
                    any = true;
                    if (CallMethod(mb, "Start", null, false) is IEnumerator routine && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
                        StartCoroutine(mb, routine, "Start");
                }
                if (!any) break;
            }
        }

        static void ForEachScript(string message)
        {
            foreach (var mb in Scripts(true))
                if (mb.m_Started && !mb.m_Destroyed && mb.isActiveAndEnabled && Pick(mb.GetType(), message, false) != null)
                    Send(mb, message);
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj, float t)
        {
            s_PendingDestroy.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + t));
        }

        static void RunDestroys()
        {
            var due = new List<Object>();
            for (int i = 0; i < s_PendingDestroy.Count; i++)
                if (s_PendingDestroy[i].Value <= Time.s_Time + 1e-6) { due.Add(s_PendingDestroy[i].Key); s_PendingDestroy.RemoveAt(i--); }
            foreach (var o in due) DestroyNow(o);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                go.transform.DetachFromParent();
                SendDestroyMessages(go, "OnDisable");
                SendDestroyMessages(go, "OnDestroy");
                MarkDestroyed(go);
            }
            else if (obj is Transform)
                Debug.LogError("Destroying the transform component is not allowed.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb, x => true);
                    Disable(mb);
                    if (mb.m_Awoken) Send(mb, "OnDestroy");
                }
                c.m_Destroyed = true;
                c.m_GameObject.m_Components.Remove(c);
            }
            else obj.m_Destroyed = true;
        }

        static void SendDestroyMessages(GameObject go, string message)
        {
            foreach (var c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.m_Destroyed) continue;
                if (message == "OnDisable") { StopCoroutines(mb, x => true); Disable(mb); }
                else if (mb.m_Awoken) Send(mb, message);
            }
            foreach (var child in go.transform.m_Children.ToArray()) SendDestroyMessages(child.m_GameObject, message);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            s_Objects.Remove(go);
            foreach (var c in go.m_Components) c.m_Destroyed = true;
            foreach (var child in go.transform.m_Children.ToArray()) MarkDestroyed(child.m_GameObject);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (owner.m_Destroyed || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (var co in s_Coroutines.ToArray())
                if (co.m_Owner == (object)owner && !co.m_Done && which(co)) Finish(co);
        }

        static void Finish(Coroutine co)
        {
            co.m_Done = true;
            co.m_Stack.Clear();
            s_Coroutines.Remove(co);
        }

        // Runs the coroutine up to its next wait.
        static void Step(Coroutine co)
        {
            while (!co.m_Done)
            {
                if (co.m_Owner.m_Destroyed) { Finish(co); return; }
                var top = co.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(co); return; }
                if (co.m_Done) return;
                if (!moved)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) Finish(co);
                    continue;
                }
                var y = top.Current;
                if (y is CustomYieldInstruction custom) { if (!custom.keepWaiting) continue; }
                else if (y is IEnumerator nested) { co.m_Stack.Push(nested); continue; }
                else if (y is Coroutine other && other.m_Done) continue;
                else if (y is AsyncOperation op && op.isDone) continue;
                co.m_Wait = y;
                co.m_WaitFrame = Time.frameCount;
                if (y is WaitForSeconds w) co.m_WaitUntil = Time.s_Time + w.m_Seconds;
                return;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            var y = co.m_Wait;
            if (y is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (y is CustomYieldInstruction custom) return !custom.keepWaiting;
            if (y is Coroutine other) return other.m_Done;
            if (y is AsyncOperation op) return op.isDone;
            if (Time.frameCount <= co.m_WaitFrame) return false;
            if (y is WaitForSeconds) return Time.s_Time + 1e-6 >= co.m_WaitUntil;
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                if (co.m_Owner.m_Destroyed) { Finish(co); continue; }
                if (Ready(co, endOfFrame)) { co.m_Wait = null; Step(co); }
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            s_Invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.s_Time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            s_Invokes.RemoveAll(e => e.owner == (object)owner && (method == null || e.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return s_Invokes.Exists(e => e.owner == (object)owner && (method == null || e.method == method));
        }

        static void RunInvokes()
        {
            foreach (var e in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(e)) continue;
                if (e.owner.m_Destroyed) { s_Invokes.Remove(e); continue; }
                if (Time.s_Time + 1e-6 < e.due) continue;
                if (e.repeat > 0) e.due += e.repeat; else s_Invokes.Remove(e);
                if (Pick(e.owner.GetType(), e.method, false) == null)
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                else CallMethod(e.owner, e.method, null, false);
            }
        }
    }
}
