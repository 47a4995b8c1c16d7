// Stand-in for the Unity player (not Unity's code): the scene list, scene loading, the messages
// (Awake, OnEnable, Start, Update, FixedUpdate, OnGUI, OnCollisionStay), Invoke and coroutines.
// The host registers the scenes and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 0.02f;
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>(), routines = new List<Pending>();
        internal static string activeScene = "";
        internal static double time;
        static int frame;
        static bool loading;
        static float fixedTime;

        internal class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public double at;
            public int frame;
        }

        /// <summary>Takes an object the host made out of the scene: it gets no messages and no Find sees it.</summary>
        public static GameObject Prefab(GameObject root)
        {
            foreach (Transform t in root.transform.GetComponentsInChildren<Transform>(true)) objects.Remove(t.gameObject);
            return root;
        }

        /// <summary>
        /// Unity finishes a LoadScene on the next frame. Here the old objects go and the new scene
        /// is built and woken at once, inside the call.
        /// </summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.Where(o => !Root(o).keep).ToList()) Object.Destroy(go);
            activeScene = name;
            int first = objects.Count;
            loading = true;
            scenes[name]();
            loading = false;
            foreach (GameObject go in objects.Skip(first).ToList()) Wake(go);
        }

        static GameObject Root(GameObject go)
        {
            return go.transform.parent == null ? go : Root(go.transform.parent.gameObject);
        }

        /// <summary>Awake (once) and OnEnable for the scripts of an object that is, or became, active in the scene.</summary>
        internal static void Wake(GameObject go, Component only = null)
        {
            if (loading || !go.activeInHierarchy || !objects.Contains(go)) return;
            foreach (MonoBehaviour mb in go.transform.GetComponentsInChildren<MonoBehaviour>())
            {
                if (only != null && mb != only) continue;
                if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
                if (mb.enabled && !mb.destroyed) Send(mb, "OnEnable");
            }
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name + (parent == null ? "(Clone)" : "")) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.eulerAngles = original.transform.eulerAngles;
            copy.transform.localScale = original.transform.localScale;
            MethodInfo clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone copies each field as it stands, so a copied script's references
                // to objects in its own hierarchy still point at the objects it was copied from.
                // Unity's Instantiate points them at the copies.
                Component cc = (Component)clone.Invoke(c, null);
                cc.gameObject = copy;
                if (cc is MonoBehaviour mb) mb.awoken = mb.started = false;
                copy.components.Add(cc);
            }
            foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform);
            return copy;
        }

        /// <summary>Calls a message by name as Unity does, private methods too; an exception is printed, not thrown.</summary>
        public static bool Send(Component target, string message, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return false;
            try { m.Invoke(m.IsStatic ? null : target, args); }
            catch (TargetInvocationException e) { Console.WriteLine("exception: " + e.InnerException); }
            return true;
        }

        static List<MonoBehaviour> Scripts()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static void SendAll(string message, Func<MonoBehaviour, bool> also = null)
        {
            foreach (MonoBehaviour mb in Scripts())
                if (mb && mb.enabled && mb.gameObject.activeInHierarchy && (also == null || also(mb))) Send(mb, message);
        }

        /// <summary>One frame: Start, FixedUpdate with the physics step, Update, Invokes, coroutines, OnGUI.</summary>
        public static void Frame()
        {
            frame++;
            // Every frame lasts exactly frameTime, unlike Unity's measured deltaTime.
            Time.unscaledDeltaTime = frameTime;
            Time.deltaTime = frameTime * Time.timeScale;
            time += Time.deltaTime;
            SendAll("Start", mb => !mb.started && (mb.started = true));
            for (fixedTime += Time.deltaTime; fixedTime >= frameTime - 1e-5f; fixedTime -= frameTime)
            {
                SendAll("FixedUpdate", mb => mb.started);
                Physics.Step(frameTime);
            }
            SendAll("Update", mb => mb.started);
            foreach (Pending p in invokes.Where(p => p.at <= time + 1e-4).ToList())
            {
                invokes.Remove(p);
                if (p.owner) Send(p.owner, p.method);
            }
            foreach (Pending p in routines.Where(p => p.frame < frame && p.at <= time + 1e-4).ToList())
            {
                routines.Remove(p);
                if (p.owner && p.owner.gameObject.activeInHierarchy) Advance(p);
            }
            GUI.drawn.Clear();
            SendAll("OnGUI", mb => mb.started);
            Input.down = Input.up = false;
        }

        internal static void Advance(Pending p)
        {
            if (!p.routine.MoveNext()) return;
            p.frame = frame;
            // Only WaitForSeconds delays. Any other yielded value, a nested coroutine included,
            // resumes on the next frame, whereas Unity waits for a yielded coroutine to finish.
            p.at = time + (p.routine.Current is WaitForSeconds w ? w.seconds : 0);
            routines.Add(p);
        }

        /// <summary>Drops every object, timer and setting, so the next scene starts as on a new run.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) Object.Destroy(go);
            invokes.Clear();
            routines.Clear();
            Physics.ignored.Clear();
            AndroidJavaClass.answers.Clear();
            PlayerPrefs.Open(null);
            time = fixedTime = 0;
            Time.timeScale = AudioListener.volume = 1;
            Input.button = Input.down = Input.up = false;
        }
    }
}
