// Stand-in for Unity's engine (UnityEngine), which can't be had here. EngineHost is not Unity's
// API: it is the host's entry point (the example and the tests) that runs the player loop as
// Unity does: Start before a script's first update; per frame FixedUpdate each 0.02 s of scaled
// time, each fixed step followed by the physics step and its trigger messages; Update;
// coroutines; LateUpdate; then the pending destroys. There is no renderer, so
// OnBecameInvisible is never sent.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static List<GameObject> s_Objects = new List<GameObject>();
        internal static List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> s_Coroutines = new List<Coroutine>();
        static List<KeyValuePair<Object, float>> s_PendingDestroys = new List<KeyValuePair<Object, float>>();
        static Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();
        static float s_FixedAccumulator;

        /// <summary>Runs n frames of 1/targetFrameRate seconds each (1/60 while it is unset).</summary>
        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++)
                Frame();
        }

        public static void HoldKey(KeyCode key) { Input.Hold(key); }
        public static void ReleaseKey(KeyCode key) { Input.Release(key); }
        public static void Seed(int seed) { Random.InitState(seed); }

        /// <summary>Points Application.persistentDataPath at another folder.</summary>
        public static void SetPersistentDataPath(string path) { Application.s_PersistentDataPath = path; }

        /// <summary>OnApplicationQuit to every script, then everything destroyed.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour b in s_Behaviours.ToArray())
                if (b.IsAlive && b.m_Awoken)
                    SendTo(b, "OnApplicationQuit");
            DestroyRoots(false);
        }

        static void Frame()
        {
            float dt = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
            float scaled = dt * Time.timeScale;
            Time.s_Time += scaled;
            Time.s_DeltaTime = scaled;
            // Real time moves by the unscaled frame step rather than by the wall clock, as Unity's
            // realtimeSinceStartup does, so a run gives the same times however fast it executes.
            Time.s_RealTime += dt;
            Time.s_FrameCount++;
            RunStarts();
            s_FixedAccumulator += scaled;
            // Unity caps the catch-up with Time.maximumDeltaTime; this loop runs as many fixed
            // steps as the accumulator holds.
            while (s_FixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                s_FixedAccumulator -= Time.fixedDeltaTime;
                Time.s_FixedTime += Time.fixedDeltaTime;
                Time.s_InFixedStep = true;
                Send("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                Time.s_InFixedStep = false;
            }
            Send("Update");
            RunCoroutines();
            Send("LateUpdate");
            RunDestroys();
            Input.EndFrame();
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour b in s_Behaviours.ToArray())
            {
                if (b.m_Started || !b.m_Awoken || !b.isActiveAndEnabled)
                    continue;
                b.m_Started = true;
                object result = SendTo(b, "Start");
                if (result is IEnumerator)
                    b.StartCoroutine((IEnumerator)result);
            }
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour b in s_Behaviours.ToArray())
                if (b.m_Started && b.isActiveAndEnabled)
                    SendTo(b, message);
        }

        internal static void SendTriggerMessage(GameObject go, string message, Collider other)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                // Only active and enabled scripts get trigger messages here; Unity also sends them
                // to disabled MonoBehaviours.
                if (b != null && b.isActiveAndEnabled)
                    SendTo(b, message, other);
            }
        }

        /// <summary>Calls a script's message by name, public or private, also when a base class
        /// declares it; an exception is logged and the frame goes on, as in Unity.</summary>
        static object SendTo(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m = FindMessage(b.GetType(), message, args.Length);
            if (m == null)
                return null;
            try
            {
                return m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        static MethodInfo FindMessage(Type type, string message, int argCount)
        {
            (Type, string) key = (type, message);
            MethodInfo found;
            if (s_Messages.TryGetValue(key, out found))
                return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == message && m.GetParameters().Length == argCount)
                    {
                        found = m;
                        break;
                    }
                }
            }
            s_Messages[key] = found;
            return found;
        }

        internal static void AwakeComponent(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || b.m_Awoken || !b.IsAlive)
                return;
            b.m_Awoken = true;
            SendTo(b, "Awake");
        }

        /// <summary>Awake for every script in an active tree that has not had it yet.</summary>
        internal static void AwakeTree(GameObject go)
        {
            if (go.m_Template || !go.m_ActiveSelf)
                return;
            foreach (Component c in go.m_Components.ToArray())
                AwakeComponent(c);
            foreach (Transform child in go.transform.m_Children.ToArray())
                AwakeTree(child.gameObject);
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done || !co.m_Owner.IsAlive || !co.m_Owner.gameObject.activeInHierarchy)
                {
                    s_Coroutines.Remove(co);
                    continue;
                }
                if (Time.time < co.m_ResumeAt)
                    continue;
                co.m_ResumeAt = float.MinValue;
                try
                {
                    co.Step();
                }
                catch (Exception e)
                {
                    co.m_Done = true;
                    Debug.LogException(e);
                }
                if (co.m_Done)
                    s_Coroutines.Remove(co);
            }
        }

        internal static void ScheduleDestroy(Object obj, float due)
        {
            s_PendingDestroys.Add(new KeyValuePair<Object, float>(obj, due));
        }

        static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> pending in s_PendingDestroys.ToArray())
            {
                if (pending.Value > Time.time)
                    continue;
                s_PendingDestroys.Remove(pending);
                DestroyNow(pending.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj.IsAlive)
                return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                Forget(c);
                c.m_Destroyed = true;
                c.gameObject.m_Components.Remove(c);
                return;
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
                DestroyNow(child.gameObject);
            foreach (Component c in go.m_Components.ToArray())
                Forget(c);
            foreach (Component c in go.m_Components)
                c.m_Destroyed = true;
            if (go.transform.m_Parent != null)
                go.transform.m_Parent.m_Children.Remove(go.transform);
            go.m_Destroyed = true;
            s_Objects.Remove(go);
        }

        static void Forget(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null)
                return;
            if (b.m_Awoken)
                SendTo(b, "OnDestroy");
            s_Behaviours.Remove(b);
        }

        /// <summary>Destroys every root object with its children; SceneManager.LoadScene(Single)
        /// keeps those that DontDestroyOnLoad marked.</summary>
        internal static void DestroyRoots(bool keepDontDestroy)
        {
            // Objects are destroyed at once here, while Unity's SceneManager.LoadScene completes
            // in the next frame.
            foreach (GameObject go in s_Objects.ToArray())
                if (go.IsAlive && go.transform.m_Parent == null && !(keepDontDestroy && go.m_DontDestroy))
                    DestroyNow(go);
        }
    }
}
