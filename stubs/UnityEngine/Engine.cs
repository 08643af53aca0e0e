// Stand-in for the Unity engine: the player loop (frames, messages, coroutines, Invoke, destroys).
// Engine.Frame(deltaTime) is the one entry beyond Unity's API that runs a frame; Engine.Reset() clears all.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static int s_TemplateMode;   // > 0 while a view is being built: objects are templates
        internal static int s_Suspend;        // > 0 while a copy is being built: no messages yet

        static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        internal static readonly List<Action> s_FrameStartActions = new List<Action>();
        static float s_FixedAccumulator;
        static bool s_QuitRequested;

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
            public float repeat;
        }

        /// <summary>True once Application.Quit was called.</summary>
        public static bool QuitRequested { get { return s_QuitRequested; } }

        // ================= frames =================

        /// <summary>Runs one frame: advances Time, runs pending Start, FixedUpdate, Update, Invoke,
        /// coroutines, LateUpdate, end-of-frame coroutines and the destroys due.</summary>
        public static void Frame(float deltaTime)
        {
            if (deltaTime < 0f) deltaTime = 0f;
            // what was destroyed since the last frame (input, the host) is gone before this frame's messages
            RunDestroys();
            Time.Advance(deltaTime);

            List<Action> starts = new List<Action>(s_FrameStartActions);
            s_FrameStartActions.Clear();
            foreach (Action a in starts) Guard(a);

            RunPendingStarts();

            s_FixedAccumulator += Time.deltaTime;
            int steps = 0;
            // At most ten fixed steps run per frame, and any time left over is then thrown away,
            // whereas Unity bounds a long frame with Time.maximumDeltaTime. For example, with
            // fixedDeltaTime 0.02 and a 0.5 s frame, ten steps use 0.2 s and the remaining 0.3 s
            // is discarded rather than carried into the next frame.
            while (s_FixedAccumulator >= Time.fixedDeltaTime && steps < 10)
            {
                s_FixedAccumulator -= Time.fixedDeltaTime;
                steps++;
                Time.s_InFixed = true;
                CallAll("FixedUpdate");
                Time.s_InFixed = false;
                Guard(Physics.Step);
                RunCoroutines(Coroutine.Wait.Fixed);
            }
            if (steps == 10) s_FixedAccumulator = 0f;

            RunPendingStarts();
            CallAll("Update");
            Guard(AI.NavMeshAgent.UpdateAgents);
            // Animators step here, ahead of Invoke calls and yield-null coroutines. In Unity those
            // coroutines resume right after Update, and the animation update comes after them,
            // still before LateUpdate.
            Guard(Animator.UpdateAnimators);
            Guard(ParticleSystem.UpdateSystems);
            RunInvokes();
            RunCoroutines(Coroutine.Wait.Frame);
            RunPendingStarts();
            CallAll("LateUpdate");
            // Nothing is rendered, so WaitForEndOfFrame coroutines resume straight after
            // LateUpdate; in Unity they resume only once the frame has been rendered.
            RunCoroutines(Coroutine.Wait.EndOfFrame);
            RunDestroys();
            Compact();
        }

        /// <summary>Destroys every object, clears scenes, time, input and the in-memory PlayerPrefs.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_GameObjects.ToArray())
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null) DestroyNow(go);
            s_GameObjects.Clear();
            s_Behaviours.Clear();
            s_PendingStart.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            s_FrameStartActions.Clear();
            s_FixedAccumulator = 0f;
            s_QuitRequested = false;
            s_TemplateMode = 0;
            s_Suspend = 0;
            Time.ResetTime();
            Physics.ResetPhysics();
            AI.NavMeshAgent.ResetAgents();
            Animator.ResetAnimators();
            ParticleSystem.ResetSystems();
            Input.ResetInput();
            SceneManager.ResetScenes();
            PlayerPrefs.ResetMemory();
            Resources.ResetCache();
            Application.ResetApplication();
            Screen.ResetScreen();
            Debug.unityLogger.logEnabled = true;
        }

        // ---- input a test sets (there is no device) ----
        public static void SetKey(KeyCode key, bool down) { Input.SetKey(key, down); }
        public static void SetMouseButton(int button, bool down) { Input.SetKey(KeyCode.Mouse0 + button, down); }
        public static void SetMousePosition(Vector3 position) { Input.SetMousePosition(position); }
        public static void SetAxis(string axisName, float value) { Input.SetAxis(axisName, value); }
        public static void SetTouches(params Touch[] touches) { Input.SetTouches(touches); }
        public static void SetInternetReachability(NetworkReachability reachability) { Application.SetReachability(reachability); }

        /// <summary>Raises OnApplicationPause(paused) and OnApplicationFocus(!paused) on every behaviour.</summary>
        public static void ApplicationPause(bool paused)
        {
            // Each pause also sends focus with the opposite value, to every behaviour that has had
            // Awake, whether enabled or not. In Unity the platform reports focus and pause as
            // separate events.
            CallAll("OnApplicationPause", paused, false);
            CallAll("OnApplicationFocus", !paused, false);
        }

        internal static void Quit()
        {
            if (s_QuitRequested) return;
            s_QuitRequested = true;
            CallAll("OnApplicationQuit", null, false);
            PlayerPrefs.Save();
        }

        internal static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        // ================= registry =================

        internal static void RegisterGameObject(GameObject go) { s_GameObjects.Add(go); }

        internal static IEnumerable<GameObject> LiveGameObjects()
        {
            GameObject[] all = s_GameObjects.ToArray();
            foreach (GameObject go in all)
                if (!go.m_Destroyed) yield return go;
        }

        static void Compact()
        {
            s_GameObjects.RemoveAll(g => g.m_Destroyed);
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        // ================= components and active state =================

        internal static Component AddComponent(GameObject go, Type type, bool withRequired)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent: " + (type == null ? "null" : type.Name) + " is not a component type");
                return null;
            }
            if (withRequired)
            {
                foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                    foreach (Type t in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                        if (t != null && go.GetComponent(t) == null) AddComponent(go, t, true);
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                // RectTransform takes the place of the plain Transform
                if (type.IsInstanceOfType(go.m_Transform)) return go.m_Transform;
                Transform old = go.m_Transform;
                Transform nt = (Transform)Activator.CreateInstance(type, true);
                nt.m_GameObject = go;
                nt.CopyLocal(old);
                Transform p = old.m_Parent;
                int index = p == null ? 0 : p.m_Children.IndexOf(old);
                if (p != null) p.m_Children[index] = nt;
                nt.m_Parent = p;
                foreach (Transform ch in old.m_Children) { ch.m_Parent = nt; nt.m_Children.Add(ch); }
                old.m_Children.Clear();
                go.m_Components[go.m_Components.IndexOf(old)] = nt;
                go.m_Transform = nt;
                old.m_Destroyed = true;
                return nt;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (c is MonoBehaviour mb && go.m_Live) s_Behaviours.Add(mb);
            if (go.m_Live && s_Suspend == 0 && go.m_Notified) RefreshBehaviour(c as Behaviour);
            return c;
        }

        /// <summary>Brings the messages of a subtree up to date with its active state.</summary>
        internal static void Refresh(GameObject go)
        {
            if (go == null || !go.m_Live || s_Suspend > 0 || go.m_Destroyed) return;
            bool active = go.activeInHierarchy;
            if (active != go.m_Notified)
            {
                go.m_Notified = active;
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (go.m_Notified != active) break;
                    if (c is MonoBehaviour mb && !mb.m_Destroyed) RefreshBehaviour(mb);
                    else if (!c.m_Destroyed) c.OnActiveChanged(active);
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                if (child.m_Parent == go.m_Transform) Refresh(child.m_GameObject);
        }

        internal static void RefreshBehaviour(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || mb.m_Destroyed) return;
            GameObject go = mb.m_GameObject;
            if (!go.m_Live || s_Suspend > 0 || !go.m_Notified && go.activeInHierarchy) return;
            bool active = go.activeInHierarchy;
            if (active)
            {
                if (!mb.m_Awoken)
                {
                    mb.m_Awoken = true;
                    CallMessage(mb, "Awake", null, false);
                    if (mb.m_Destroyed || !go.activeInHierarchy) return;
                }
                if (mb.enabled && !mb.m_EnabledCalled)
                {
                    mb.m_EnabledCalled = true;
                    CallMessage(mb, "OnEnable", null, false);
                    if (!mb.m_Started && !mb.m_StartQueued)
                    {
                        mb.m_StartQueued = true;
                        s_PendingStart.Add(mb);
                    }
                }
                else if (!mb.enabled && mb.m_EnabledCalled)
                {
                    mb.m_EnabledCalled = false;
                    CallMessage(mb, "OnDisable", null, false);
                }
            }
            else
            {
                StopCoroutines(mb, c => true);
                if (mb.m_EnabledCalled)
                {
                    mb.m_EnabledCalled = false;
                    CallMessage(mb, "OnDisable", null, false);
                }
            }
        }

        static void RunPendingStarts()
        {
            int guard = 0;
            while (s_PendingStart.Count > 0 && guard++ < 100)
            {
                MonoBehaviour[] list = s_PendingStart.ToArray();
                s_PendingStart.Clear();
                foreach (MonoBehaviour mb in list)
                {
                    mb.m_StartQueued = false;
                    if (mb.m_Destroyed || mb.m_Started) continue;
                    if (!mb.m_EnabledCalled) continue;
                    mb.m_Started = true;
                    object r = CallMessage(mb, "Start", null, false);
                    if (r is IEnumerator e && !mb.m_Destroyed) StartCoroutine(mb, e, "Start");
                }
            }
        }

        static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || !mb.m_EnabledCalled || !mb.m_Started) continue;
                MethodInfo m = FindMethod(mb.GetType(), message, 0);
                if (m == null) continue;
                Invoke(mb, m, null);
            }
        }

        static void CallAll(string message, object arg, bool needStarted)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || !mb.m_Awoken || needStarted && !mb.m_Started) continue;
                CallMessage(mb, message, arg, false);
            }
        }

        // ================= messages by reflection =================

        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

        static MethodInfo[] FindMethods(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!s_Methods.TryGetValue(type, out byName)) s_Methods[type] = byName = new Dictionary<string, MethodInfo[]>();
            MethodInfo[] found;
            if (byName.TryGetValue(name, out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
            found = list.ToArray();
            byName[name] = found;
            return found;
        }

        static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            foreach (MethodInfo m in FindMethods(type, name))
                if (m.GetParameters().Length == paramCount) return m;
            return null;
        }

        static MethodInfo PickMethod(Type type, string name, object arg)
        {
            MethodInfo[] ms = FindMethods(type, name);
            if (arg != null)
                foreach (MethodInfo m in ms)
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(arg)) return m;
                }
            foreach (MethodInfo m in ms)
                if (m.GetParameters().Length == 0) return m;
            foreach (MethodInfo m in ms)
                if (arg == null && !m.GetParameters()[0].ParameterType.IsValueType) return m;
            foreach (MethodInfo m in ms) return m;
            return null;
        }

        /// <summary>Calls a message on one behaviour; returns the method's result.</summary>
        internal static object CallMessage(MonoBehaviour mb, string name, object arg, bool hasArg)
        {
            MethodInfo m = PickMethod(mb.GetType(), name, arg);
            if (m == null) return null;
            return Invoke(mb, m, arg);
        }

        /// <summary>An animation event: to each behaviour of the object with the method, its parameter by the method's type.</summary>
        internal static void SendAnimationEvent(GameObject go, AnimationEvent e)
        {
            if (go == null || go.m_Destroyed || !go.activeInHierarchy) return;
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed) continue;
                MethodInfo[] ms = FindMethods(mb.GetType(), e.functionName);
                if (ms.Length == 0) continue;
                MethodInfo m = ms[0];
                object arg = null;
                if (m.GetParameters().Length == 1)
                {
                    Type pt = m.GetParameters()[0].ParameterType;
                    arg = pt == typeof(int) ? e.intParameter : pt == typeof(float) ? e.floatParameter : pt == typeof(string) ? e.stringParameter
                        : pt == typeof(AnimationEvent) ? e : (object)e.objectReferenceParameter;
                }
                received = true;
                Invoke(mb, m, arg);
            }
            if (!received) Debug.LogError("AnimationEvent '" + e.functionName + "' on animating object '" + go.name + "' has no receiver!");
        }

        internal static void CallAwake(ScriptableObject so)
        {
            foreach (string name in new[] { "Awake", "OnEnable" })
            {
                MethodInfo m = PickMethod(so.GetType(), name, null);
                if (m != null) Invoke(so, m, null);
            }
        }

        static object Invoke(object target, MethodInfo m, object arg)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                if (arg == null && pt.IsValueType) arg = Activator.CreateInstance(pt);
                else if (arg != null && !pt.IsInstanceOfType(arg))
                {
                    try { arg = Convert.ChangeType(arg, pt); }
                    catch (Exception) { arg = pt.IsValueType ? Activator.CreateInstance(pt) : null; }
                }
                args = new[] { arg };
            }
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        /// <summary>SendMessage on one object: every behaviour on it that has the method (none on an inactive object).</summary>
        internal static bool SendMessageTo(GameObject go, string name, object value)
        {
            if (go == null || go.m_Destroyed || !go.activeInHierarchy) return false;
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed) continue;
                MethodInfo m = PickMethod(mb.GetType(), name, value);
                if (m == null) continue;
                received = true;
                Invoke(mb, m, value);
            }
            return received;
        }

        static readonly Dictionary<string, Type> s_TypesByName = new Dictionary<string, Type>();
        static bool s_AllAssembliesLoaded;

        internal static bool TypeNameIs(Type t, string name)
        {
            return t.Name == name || t.FullName == name;
        }

        /// <summary>Finds an engine-object type (a UnityEngine.Object) by name, plain or full, in every loaded assembly.</summary>
        internal static Type FindType(string name)
        {
            Type found;
            if (s_TypesByName.TryGetValue(name, out found)) return found;
            found = SearchType(name);
            if (found == null && !s_AllAssembliesLoaded)
            {
                s_AllAssembliesLoaded = true;
                LoadReferencedAssemblies();
                found = SearchType(name);
            }
            if (found != null) s_TypesByName[name] = found;
            return found;
        }

        static Type SearchType(string name)
        {
            Assembly[] asms = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly a in asms)
            {
                Type t = a.GetType(name, false);
                if (t != null && typeof(Object).IsAssignableFrom(t)) return t;
            }
            foreach (Assembly a in asms)
            {
                if (a.IsDynamic) continue;
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                    if (t != null && t.Name == name && typeof(Object).IsAssignableFrom(t)) return t;
            }
            return null;
        }

        static void LoadReferencedAssemblies()
        {
            HashSet<string> seen = new HashSet<string>();
            Queue<Assembly> queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            while (queue.Count > 0)
            {
                Assembly a = queue.Dequeue();
                if (!seen.Add(a.FullName)) continue;
                foreach (AssemblyName n in a.GetReferencedAssemblies())
                {
                    if (seen.Contains(n.FullName)) continue;
                    try { queue.Enqueue(Assembly.Load(n)); }
                    catch (Exception) { }
                }
            }
        }

        // ================= coroutines =================

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (owner.m_Destroyed || owner.m_GameObject == null || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine, methodName);
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in s_Coroutines)
                if (c.m_Owner == owner && !c.m_Done && match(c)) c.m_Done = true;
        }

        static void RunCoroutines(Coroutine.Wait pass)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done || co.m_Running) continue;
                if (co.m_Owner.m_Destroyed) { co.m_Done = true; continue; }
                if (co.m_Wait != pass && !(pass == Coroutine.Wait.Frame && co.m_Wait == Coroutine.Wait.Condition)) continue;
                if (!Ready(co, pass)) continue;
                Step(co);
            }
        }

        static bool Ready(Coroutine co, Coroutine.Wait pass)
        {
            switch (co.m_Wait)
            {
                case Coroutine.Wait.Frame: return Time.frameCount > co.m_Frame;
                case Coroutine.Wait.EndOfFrame: return true;
                case Coroutine.Wait.Fixed: return true;
                case Coroutine.Wait.Condition:
                    if (Time.frameCount <= co.m_Frame) return false;
                    return co.m_Condition();
            }
            return false;
        }

        static void Step(Coroutine co)
        {
            co.m_Running = true;
            try
            {
                while (!co.m_Done)
                {
                    IEnumerator top = co.m_Stack.Peek();
                    bool moved;
                    try { moved = top.MoveNext(); }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                        co.m_Done = true;
                        return;
                    }
                    if (co.m_Done) return;
                    if (!moved)
                    {
                        co.m_Stack.Pop();
                        if (co.m_Stack.Count == 0) { co.m_Done = true; return; }
                        continue;
                    }
                    object y = top.Current;
                    co.m_Frame = Time.frameCount;
                    co.m_Condition = null;
                    co.m_WaitingOn = null;
                    if (y == null) { co.m_Wait = Coroutine.Wait.Frame; return; }
                    if (y is WaitForSeconds ws)
                    {
                        float until = Time.time + ws.m_Seconds;
                        co.SetCondition(() => Time.time >= until);
                        return;
                    }
                    if (y is WaitForSecondsRealtime wr)
                    {
                        float until = Time.realtimeSinceStartup + wr.waitTime;
                        co.SetCondition(() => Time.realtimeSinceStartup >= until);
                        return;
                    }
                    if (y is WaitForEndOfFrame) { co.m_Wait = Coroutine.Wait.EndOfFrame; return; }
                    if (y is WaitForFixedUpdate) { co.m_Wait = Coroutine.Wait.Fixed; return; }
                    if (y is Coroutine inner)
                    {
                        if (inner.m_Done) { co.m_Wait = Coroutine.Wait.Frame; return; }
                        co.SetCondition(() => inner.m_Done);
                        co.m_WaitingOn = inner;
                        return;
                    }
                    if (y is AsyncOperation op) { co.SetCondition(() => op.isDone); return; }
                    if (y is CustomYieldInstruction cy) { co.SetCondition(() => !cy.keepWaiting); return; }
                    if (y is IEnumerator nested) { co.m_Stack.Push(nested); continue; }
                    co.m_Wait = Coroutine.Wait.Frame;
                    return;
                }
            }
            finally
            {
                co.m_Running = false;
                if (co.m_Done) ResumeWaiters(co);
            }
        }

        // a coroutine that waits on one that has just ended goes on in the same frame
        static void ResumeWaiters(Coroutine done)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_WaitingOn != done || c.m_Done || c.m_Running) continue;
                c.m_WaitingOn = null;
                if (c.m_Owner.m_Destroyed) { c.m_Done = true; continue; }
                Step(c);
            }
        }

        // ================= invoke =================

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            s_Invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + Math.Max(0f, time), repeat = repeat });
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
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(e)) continue;
                if (e.owner.m_Destroyed) { s_Invokes.Remove(e); continue; }
                if (e.time > Time.time || !e.owner.m_GameObject.activeInHierarchy) continue;
                if (e.repeat > 0f) e.time += e.repeat;
                else s_Invokes.Remove(e);
                MethodInfo m = FindMethod(e.owner.GetType(), e.method, 0);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                    continue;
                }
                Invoke(e.owner, m, null);
            }
        }

        // ================= destroy =================

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj.m_DestroyPending && delay <= 0f)
            {
                int i = s_Destroys.FindIndex(p => ReferenceEquals(p.Key, obj));
                if (i >= 0) s_Destroys[i] = new KeyValuePair<Object, float>(obj, Time.time);
                return;
            }
            if (obj.m_DestroyPending) return;
            obj.m_DestroyPending = true;
            s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, delay)));
        }

        static void RunDestroys()
        {
            int guard = 0;
            while (guard++ < 10)
            {
                List<Object> due = new List<Object>();
                for (int i = s_Destroys.Count - 1; i >= 0; i--)
                {
                    if (s_Destroys[i].Value <= Time.time)
                    {
                        due.Insert(0, s_Destroys[i].Key);
                        s_Destroys.RemoveAt(i);
                    }
                }
                if (due.Count == 0) return;
                foreach (Object o in due)
                    if (!o.m_Destroyed) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<GameObject> tree = new List<GameObject>();
                Collect(go, tree);
                foreach (GameObject g in tree)
                    foreach (Component c in g.m_Components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_EnabledCalled && !mb.m_Destroyed)
                        {
                            mb.m_EnabledCalled = false;
                            CallMessage(mb, "OnDisable", null, false);
                        }
                foreach (GameObject g in tree)
                    foreach (Component c in g.m_Components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed)
                        {
                            mb.m_Destroyed = true;
                            CallMessage(mb, "OnDestroy", null, false);
                        }
                if (go.m_Transform.m_Parent != null) go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
                foreach (GameObject g in tree)
                {
                    g.m_Destroyed = true;
                    g.m_Notified = false;
                    foreach (Component c in g.m_Components) Forget(c);
                }
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                if (comp is Transform)
                {
                    Debug.LogError("Destroying the transform component is not allowed.");
                    obj.m_DestroyPending = false;
                    return;
                }
                if (comp is MonoBehaviour mb && !mb.m_Destroyed)
                {
                    if (mb.m_EnabledCalled)
                    {
                        mb.m_EnabledCalled = false;
                        CallMessage(mb, "OnDisable", null, false);
                    }
                    if (mb.m_Awoken)
                    {
                        mb.m_Destroyed = true;
                        CallMessage(mb, "OnDestroy", null, false);
                    }
                }
                if (comp.m_GameObject != null) comp.m_GameObject.m_Components.Remove(comp);
                Forget(comp);
                return;
            }
            obj.m_Destroyed = true;
            Resources.Forget(obj);
        }

        static void Forget(Component c)
        {
            c.m_Destroyed = true;
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb, x => true);
                CancelInvoke(mb, null);
            }
        }

        static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform c in go.m_Transform.m_Children.ToArray()) Collect(c.m_GameObject, into);
        }
    }
}
