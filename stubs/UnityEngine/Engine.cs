// Part of the Unity engine stand-in, in place of the Unity player: the scene (its root objects), the
// frame loop with the lifecycle calls, level loading, and the API a console host drives it with
// (frames, scene loader hook, prefabs, input, OnGUI record).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool building;
        internal static string pendingLevel;

        internal sealed class PendingInvoke
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float repeat;
        }

        // ---- Host API ----

        // Builds the scene of that name into the (cleared) scene; set by the host. Lifecycle calls
        // wait until it returns, so inspector fields it fills are there for Awake.
        public static Action<string> SceneLoader;

        // Whether Application.Quit was asked for.
        public static bool QuitRequested { get; internal set; }

        public static GameObject[] SceneRoots()
        {
            return roots.ToArray();
        }

        // Replaces the scene now (Application.LoadLevel does this at the end of the frame): objects
        // marked with DontDestroyOnLoad stay.
        public static void LoadScene(string name)
        {
            foreach (GameObject go in roots.ToArray())
                if (!go.persistent)
                    DestroyNow(go);
            Application.loadedLevelName = name;
            building = true;
            try
            {
                if (SceneLoader != null)
                    SceneLoader(name);
                else
                    Debug.LogError("Engine.SceneLoader is not set; scene '" + name + "' is empty");
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in ActiveObjects().ToList())
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                    if (!mb.awoken && !mb.destroyed && go.activeInHierarchy)
                        Awaken(mb);
        }

        // A GameObject outside the scene (never active, never found), for prefabs and inspector
        // references; Instantiate makes live copies of it.
        public static GameObject CreatePrefab(string name)
        {
            return new GameObject(name, true);
        }

        // One frame: Start for new scripts, physics, Update, Invoke and coroutines, animation,
        // LateUpdate, OnGUI, end-of-frame coroutines, then Destroy and LoadLevel take effect.
        public static void RunFrame(float deltaSeconds)
        {
            Time.Advance(deltaSeconds);
            List<Component> live = ActiveObjects().SelectMany(go => go.components).ToList();
            List<MonoBehaviour> scripts = live.OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour mb in scripts)
                if (!mb.started && Live(mb))
                {
                    mb.started = true;
                    Messenger.CallLifecycle(mb, "Start");
                }
            Physics.Step(live, Time.deltaTime);
            Call(scripts, "Update");
            RunInvokes();
            RunCoroutines(false);
            foreach (Animation a in live.OfType<Animation>())
                if (!a.destroyed && a.enabledFlag && a.go.activeInHierarchy)
                    a.Step(Time.deltaTime);
            Call(scripts, "LateUpdate");
            GUI.BeginFrame();
            foreach (MonoBehaviour mb in scripts)
                if (mb.started && Live(mb) && Messenger.Has(mb.GetType(), "OnGUI"))
                {
                    GUI.enabled = true;
                    Messenger.CallLifecycle(mb, "OnGUI");
                }
            GUI.EndFrame();
            RunCoroutines(true);
            while (pendingDestroy.Count > 0)
            {
                Object[] doomed = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in doomed)
                    DestroyNow(o);
            }
            Input.EndFrame();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadScene(level);
            }
        }

        // Input for the next frame. Press/Release hold a key until released; Tap presses it for one
        // frame and releases it on the next.
        public static void PressKey(KeyCode key) { Input.Press(key); }
        public static void ReleaseKey(KeyCode key) { Input.Release(key); }
        public static void TapKey(KeyCode key) { Input.Press(key); Input.releaseNext.Add(key); }
        // One touch for the next frame only.
        public static void AddTouch(TouchPhase phase, float x, float y) { Input.touches.Add(new Touch { phase = phase, position = new Vector2(x, y) }); }

        // What OnGUI drew in the last frame, in drawing order.
        public static IReadOnlyList<GuiItem> GuiItems { get { return GUI.drawn; } }
        // The nth GUI.Button (or GUILayout.Button) with this caption drawn in the next frame returns true once.
        public static void ClickGuiButton(string caption, int nth = 1) { GUI.clicks.Add(caption); GUI.clickSkips[caption] = nth - 1; }
        // The next GUI.Toggle with this caption returns this value once.
        public static void SetGuiToggle(string caption, bool value) { GUI.toggles[caption] = value; }
        // The index-th GUI.HorizontalSlider drawn in the next frame (0-based, see GuiItems) returns this value once.
        public static void SetGuiSlider(int index, float value) { GUI.sliders[index] = value; }

        // ---- Runtime ----

        // Active objects of the scene, parents before children.
        internal static IEnumerable<GameObject> ActiveObjects()
        {
            foreach (GameObject root in roots.ToArray())
                if (root.activeInHierarchy)
                    foreach (GameObject go in Walk(root))
                        yield return go;
        }

        private static IEnumerable<GameObject> Walk(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.tf.children.ToArray())
                if (child.go.activeSelfFlag)
                    foreach (GameObject g in Walk(child.go))
                        yield return g;
        }

        private static bool Live(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabledFlag && mb.go.activeInHierarchy;
        }

        private static void Call(List<MonoBehaviour> scripts, string message)
        {
            foreach (MonoBehaviour mb in scripts)
                if (mb.started && Live(mb))
                    Messenger.CallLifecycle(mb, message);
        }

        // First activation runs Awake; every activation of an enabled script runs OnEnable.
        internal static void Awaken(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Messenger.CallLifecycle(mb, "Awake");
            }
            if (mb.enabledFlag && !mb.destroyed && mb.go.activeInHierarchy)
                Messenger.CallLifecycle(mb, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (building)
                return;
            if (nowActive)
                Activate(go);
            else
                foreach (Coroutine c in coroutines)
                    if (!c.owner.go.activeInHierarchy)
                        c.done = true;
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy)
                    Awaken(mb);
            foreach (Transform child in go.tf.children.ToArray())
                if (child.go.activeInHierarchy)
                    Activate(child.go);
        }

        private static void RunInvokes()
        {
            foreach (PendingInvoke i in invokes.OrderBy(i => i.due).ToList())
            {
                if (i.due > Time.time || !invokes.Contains(i))
                    continue;
                if (i.repeat > 0f)
                    i.due += i.repeat;
                else
                    invokes.Remove(i);
                if (i.owner.destroyed)
                {
                    invokes.Remove(i);
                    continue;
                }
                MethodInfo m = Messenger.Parameterless(i.owner.GetType(), i.method);
                if (m == null)
                    Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                else
                    Messenger.CallLifecycle(i.owner, i.method);
            }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner.destroyed || !c.owner.go.activeInHierarchy)
                    c.done = true;
                if (!c.done && c.Ready(endOfFrame))
                    c.Step();
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed)
                return;
            if (obj is GameObject go)
            {
                if (go.tf.parentTf is null)
                    roots.Remove(go);
                else
                    go.tf.parentTf.children.Remove(go.tf);
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform)
                    return;
                c.go?.components.Remove(c);
                c.destroyed = true;
            }
            else
                obj.destroyed = true;
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
                c.destroyed = true;
            foreach (Transform child in go.tf.children)
                MarkDestroyed(child.go);
        }
    }
}
