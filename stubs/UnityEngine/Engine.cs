// Stand-in for Unity's player loop; no such class exists in Unity. It holds the running scene's
// objects and runs its frames: Step runs one frame, Clear empties everything (tests), MakePrefab
// takes an object out of the running scene, RegisterScene names the builder that LoadLevel runs,
// ApplicationPause tells the game that the app leaves the foreground or comes back.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        static List<Coroutine> endOfFrame = new List<Coroutine>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static string pendingScene;
        static int frame;

        public static string Scene { get; private set; }
        public static bool Quit { get; internal set; }

        public static IEnumerable<GameObject> ActiveObjects { get { return objects.Where(g => g.activeInHierarchy).ToList(); } }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Out of the running scene: no messages, not found, no physics; Instantiate copies it live.</summary>
        public static void MakePrefab(GameObject go)
        {
            go.prefab = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
        }

        public static void Clear()
        {
            objects.Clear();
            destroyQueue.Clear();
            routines.Clear();
            endOfFrame.Clear();
            pendingScene = null;
            Scene = null;
            Quit = false;
            frame = 0;
            Time.time = 0;
            Time.timeScale = 1;
            Input.Reset();
            PlayerPrefs.UseFile(null);
            Physics2D.overlaps.Clear();
        }

        /// <summary>One frame; input (a tap or a button) is handed in after the Start calls.</summary>
        public static void Step(Action input = null)
        {
            frame++;
            // Unlike Unity, where deltaTime is the measured length of the last frame, each frame
            // here lasts exactly 1/60 s of scaled time, so timeScale 0 leaves Time.time still.
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            for (List<MonoBehaviour> fresh; (fresh = Behaviours().Where(b => !b.started && Live(b)).ToList()).Count > 0; )
                foreach (MonoBehaviour b in fresh)
                    if (!b.started && Live(b)) { b.started = true; Send(b, "Start"); }
            if (input != null) input();
            // Physics is stepped once a frame and FixedUpdate is never sent, unlike Unity, which
            // runs FixedUpdate and physics on their own fixed step.
            Physics2D.Simulate();
            foreach (MonoBehaviour b in Behaviours()) if (b.started && Live(b)) Send(b, "Update");
            foreach (Coroutine co in routines.ToList()) if (Alive(co) && Ready(co)) Resume(co);
            foreach (MonoBehaviour b in Behaviours()) if (b.started && Live(b)) Send(b, "LateUpdate");
            List<Coroutine> ends = endOfFrame;
            endOfFrame = new List<Coroutine>();
            foreach (Coroutine co in ends) if (Alive(co)) Resume(co);
            List<Object> doomed = destroyQueue;
            destroyQueue = new List<Object>();
            foreach (Object o in doomed) Kill(o);
            routines.RemoveAll(co => !Alive(co));
            Input.keyUp = KeyCode.None;
            if (pendingScene != null) LoadScene();
        }

        /// <summary>Unity's OnApplicationPause to every active behaviour that has it: true as the app leaves the foreground, false as it comes back.</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour b in Behaviours()) if (Live(b)) Send(b, "OnApplicationPause", paused);
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Live(Behaviour b) { return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy; }

        static void LoadScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Kill(go);
            Scene = name;
            Action build;
            if (scenes.TryGetValue(name, out build)) build();
            else Debug.LogError("Level '" + name + "' is not registered");
        }

        /// <summary>
        /// Destroyed objects and components get no OnDestroy or OnDisable here, unlike Unity, which
        /// sends these to destroyed behaviours.
        /// </summary>
        static void Kill(Object o)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            if (go == null)
            {
                o.destroyed = true;
                ((Component)o).gameObject.components.Remove((Component)o);
                return;
            }
            foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }

        /// <summary>Calls the named method if the component has one; false when it has none.</summary>
        internal static bool Send(Component c, string name, params object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null) return false;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
            return true;
        }

        /// <summary>Sends to every component of the object; false when none has the method.</summary>
        internal static bool SendAll(GameObject go, string name, params object[] args)
        {
            bool received = false;
            foreach (Component c in go.components.ToList()) received |= Send(c, name, args);
            return received;
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
            return methods[key] = m;
        }

        internal static void StopRoutines(GameObject go)
        {
            foreach (Coroutine co in routines)
                for (Transform t = co.owner.transform; t != null; t = t.parent)
                    if (t == go.transform) co.done = true;
        }

        static bool Alive(Coroutine co) { return !co.done && co.owner.gameObject.activeInHierarchy && !co.owner.destroyed; }

        static bool Ready(Coroutine co)
        {
            if (co.frame >= frame || co.waitFor is WaitForEndOfFrame) return false;
            if (co.waitFor is WaitForSeconds) return Time.time >= co.resumeAt - 0.0001f;
            Coroutine other = co.waitFor as Coroutine;
            return other == null || other.done;
        }

        internal static void Resume(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e.ToString()); more = false; }
            if (!more) { co.done = true; return; }
            co.waitFor = co.routine.Current;
            co.frame = frame;
            WaitForSeconds wait = co.waitFor as WaitForSeconds;
            if (wait != null) co.resumeAt = Time.time + wait.seconds;
            if (co.waitFor is WaitForEndOfFrame) endOfFrame.Add(co);
        }

        internal static GameObject CopyHierarchy(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = (GameObject)src.Copy();
            go.prefab = go.kept = false;
            go.components = new List<Component>();
            map[src] = go;
            foreach (Component c in src.components)
            {
                Component copy = (Component)c.Copy();
                copy.gameObject = go;
                MonoBehaviour b = copy as MonoBehaviour;
                if (b != null) b.started = false;
                go.components.Add(copy);
                map[c] = copy;
            }
            go.transform = (Transform)map[src.transform];
            go.transform.parentT = parent;
            go.transform.children = new List<Transform>();
            if (parent != null) parent.children.Add(go.transform);
            foreach (Transform child in src.transform.children) CopyHierarchy(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>Fields that point inside the copied hierarchy are pointed at the copies.</summary>
        internal static void Relink(Object o, Dictionary<Object, Object> map)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(o);
                    Object target;
                    if (v is Object && map.TryGetValue((Object)v, out target)) f.SetValue(o, target);
                    Array a = v as Array;
                    if (a != null && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        Array copy = (Array)a.Clone();
                        for (int i = 0; i < a.Length; i++)
                            if (a.GetValue(i) != null && map.TryGetValue((Object)a.GetValue(i), out target)) copy.SetValue(target, i);
                        f.SetValue(o, copy);
                    }
                }
        }
    }
}
