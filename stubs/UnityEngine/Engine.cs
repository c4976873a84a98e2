// Stand-in for the Unity player loop: lifecycle calls (Awake, OnEnable, Start, Update, OnDisable,
// OnDestroy), coroutines, deferred destroys, Instantiate's deep copy, and Host, the host program's
// side (frames, clicks, scenes, reset). An exception from a script is caught and logged, as Unity
// does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<int, Action>> later = new List<KeyValuePair<int, Action>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        // Runs an action that many frames from now (a service answering "later").
        internal static void Later(int frames, Action action) { later.Add(new KeyValuePair<int, Action>(frames, action)); }

        internal static void Walk(GameObject go, bool includeInactive, Action<GameObject> visit)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            visit(go);
            foreach (Transform child in go.transform.children.ToList()) Walk(child.gameObject, includeInactive, visit);
        }

        internal static List<GameObject> AllActive()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject root in roots.ToList()) Walk(root, false, all.Add);
            return all;
        }

        internal static void Call(object target, MethodInfo method, object[] args)
        {
            try { method.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void Call(MonoBehaviour mb, string name)
        {
            string key = mb.GetType().FullName + "." + name;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = mb.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    // Only parameterless methods are found and any returned value is dropped, so
                    // an IEnumerator Start never runs its body here; Unity runs it as a coroutine.
                    m = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[key] = m;
            }
            if (m != null) Call(mb, m, null);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoke)
            {
                mb.awoke = true;
                Call(mb, "Awake");
            }
            if (!mb.enabledCalled && mb && mb.gameObject.activeInHierarchy)
            {
                mb.enabledCalled = true;
                Call(mb, "OnEnable");
            }
        }

        static void Activate(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) Wake(mb);
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
            }
        }

        static void Deactivate(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().Where(m => m.enabledCalled).ToList())
            {
                mb.enabledCalled = false;
                Call(mb, "OnDisable");
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
            }
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (!was && now) Activate(go);
            else if (was && !now) Deactivate(go);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is Component && !(obj is Transform))
            {
                Component c = (Component)obj;
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
                if (mb != null && mb.awoke) Call(mb, "OnDestroy");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            // Destroying a Transform removes its whole GameObject here; Unity refuses and logs an
            // error asking for the GameObject instead.
            GameObject go = obj is Transform ? ((Transform)obj).gameObject : (GameObject)obj;
            if (go.activeInHierarchy) Deactivate(go);
            List<GameObject> tree = new List<GameObject>();
            Walk(go, true, tree.Add);
            foreach (MonoBehaviour mb in tree.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.awoke).ToList()) Call(mb, "OnDestroy");
            go.transform.Attach(null);
            roots.Remove(go);
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
        }

        // A deep copy: new components with the original's fields; a reference that points inside
        // the copied tree points into the copy. The copy wakes when it is active in the scene.
        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Clone(source, map);
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
            {
                if (pair.Key is Component) ((Component)pair.Value).CopyFrom((Component)pair.Key, v =>
                {
                    Object mapped;
                    return v is Object && map.TryGetValue((Object)v, out mapped) ? mapped : v;
                });
            }
            Walk(copy, true, g => g.template = false);
            copy.name = source.name + "(Clone)";
            Vector3 world = source.transform.position;
            copy.transform.Attach(parent);
            if (worldPositionStays) copy.transform.position = world;
            if (copy.activeInHierarchy) Activate(copy);
            return map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, true);
            copy.active = source.active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform))) map[c] = copy.AddRaw(c.GetType());
            foreach (Transform child in source.transform.children) Clone(child.gameObject, map).transform.Attach(copy.transform);
            return copy;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            Step(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) { co.done = true; return; }
            }
            catch (Exception e)
            {
                co.done = true;
                Debug.LogException(e);
                return;
            }
            object current = co.routine.Current;
            co.waitFor = current as CustomYieldInstruction;
            co.resumeAt = current is WaitForSeconds ? Time.time + ((WaitForSeconds)current).seconds : Time.time;
        }

        static bool Ready(Coroutine co)
        {
            if (co.waitFor != null) return !co.waitFor.keepWaiting;
            return Time.time >= co.resumeAt - 0.0001f;
        }

        internal static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            SceneManager.LoadPending();
            List<MonoBehaviour> live = AllActive().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour mb in live.Where(m => !m.started))
            {
                if (!mb || !mb.enabledCalled) continue;
                mb.started = true;
                Call(mb, "Start");
            }
            // Only Start and Update are called each frame; Unity's player loop also calls
            // FixedUpdate and LateUpdate.
            foreach (MonoBehaviour mb in live.Where(m => m.started))
            {
                if (mb && mb.enabledCalled) Call(mb, "Update");
            }
            foreach (Coroutine co in coroutines.ToList())
            {
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) co.done = true;
                else if (Ready(co)) Step(co);
            }
            coroutines.RemoveAll(co => co.done);
            DG.Tweening.DOTween.Step(deltaTime);
            List<KeyValuePair<int, Action>> due = later.Where(p => p.Key <= 1).ToList();
            later.RemoveAll(p => p.Key <= 1);
            for (int i = 0; i < later.Count; i++) later[i] = new KeyValuePair<int, Action>(later[i].Key - 1, later[i].Value);
            foreach (KeyValuePair<int, Action> p in due)
            {
                try { p.Value(); }
                catch (Exception e) { Debug.LogException(e); }
            }
            List<Object> doomed = destroyQueue.ToList();
            destroyQueue.Clear();
            foreach (Object o in doomed) DestroyNow(o);
        }

        internal static void Reset()
        {
            foreach (GameObject root in roots.ToList()) DestroyNow(root);
            destroyQueue.Clear();
            coroutines.Clear();
            later.Clear();
            Time.time = 0;
        }
    }

    // The host program's side: what Unity's player does around the scripts.
    public static class Host
    {
        public static float frameTime = 1f / 30;

        public static IEnumerable<GameObject> roots { get { return Engine.roots.ToList(); } }

        public static void RegisterScene(string name, Action build) { SceneManager.builders[name] = build; }

        // Unloads the scene (every root not kept by DontDestroyOnLoad) and builds the named one now.
        public static void LoadScene(string name) { SceneManager.Load(name); }

        public static void Frame() { Engine.Frame(frameTime); }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 0.0001f; t += frameTime) Frame();
        }

        // A click goes to the IPointerClickHandlers of the object, or of its nearest ancestor that
        // has one, as Unity's event system does. Only an active object can be clicked.
        public static bool Click(GameObject go)
        {
            if (!go || !go.activeInHierarchy) return false;
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                List<IPointerClickHandler> handlers = t.gameObject.components.OfType<IPointerClickHandler>().ToList();
                if (handlers.Count == 0) continue;
                PointerEventData data = new PointerEventData();
                foreach (IPointerClickHandler h in handlers)
                {
                    try { h.OnPointerClick(data); }
                    catch (Exception e) { Debug.LogException(e); }
                }
                return true;
            }
            return false;
        }

        public static bool MouseUp(GameObject go)
        {
            if (!go || !go.activeInHierarchy) return false;
            // Every script of the object gets OnMouseUp here, with no collider or press needed;
            // Unity sends it only to an object whose collider received the press.
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) Engine.Call(mb, "OnMouseUp");
            return true;
        }

        // Adds a folder that Resources.Load reads besides the Resources folder of the output.
        public static void AddResources(string folder)
        {
            if (!Resources.folders.Contains(folder)) Resources.folders.Add(folder);
        }

        // Back to a fresh start: no scene, no saved data, the engine's settings as at launch.
        public static void Reset()
        {
            Engine.Reset();
            DG.Tweening.DOTween.tweens.Clear();
            PlayerPrefs.DeleteAll();
            Application.Reset();
            SceneManager.Reset();
            Advertisements.Advertisement.Reset();
            Purchasing.Store.payNext = false;
        }
    }
}
