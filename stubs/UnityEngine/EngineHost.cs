// Stand-in for the Unity player loop (Unity engine): a stand-in-only API that registers the scene builders, loads
// scenes, runs frames over the simulated time (Awake, OnEnable, Start, Update, coroutines, LateUpdate, end of
// frame, destruction) and drives the text touch device and text screen (RunConsole). Tests drive the same host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        public class SceneEntry { public int index; public string name; public Action build; }

        static readonly List<SceneEntry> scenes = new List<SceneEntry>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static List<Component> built;
        static SceneEntry pendingScene;
        static AsyncOperation pendingOperation;
        static TextWriter screen = Console.Out;

        static EngineHost() { Application.ApplyNetworkSetting(); }

        public static Scene ActiveScene { get; private set; }
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static bool QuitRequested { get; internal set; }
        // Touch handlers (EasyTouch): called by `tap NAME` with the picked object; Unity's mouse messages otherwise.
        // Dragged: each step of a `drag`, with the object the finger started on and the move in pixels.
        public static event Action<GameObject> TouchDown, TouchUp;
        public static event Action<GameObject, Vector2> Dragged;
        // The object under the text device's pointer while a `tap` lasts (what Physics.Raycast hits).
        internal static GameObject Pointed { get; private set; }

        // A prefab or other asset that Resources.Load(path) gives, made by the program's start or a scene builder.
        public static void RegisterResource(string path, Func<Object> make) { Resources.Register(path, make); }

        public static void RegisterScene(int index, string name, Action build)
        {
            scenes.RemoveAll(s => s.index == index || s.name == name);
            scenes.Add(new SceneEntry { index = index, name = name, build = build });
        }

        // Destroys everything and starts the clock again (tests).
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) DestroyNow(go);
            objects.Clear(); behaviours.Clear(); destroyQueue.Clear(); scenes.Clear(); Exceptions.Clear();
            pendingScene = null; pendingOperation = null; QuitRequested = false; ActiveScene = new Scene();
            TouchDown = null; TouchUp = null; Dragged = null;
            Time.Reset(); Input.Reset();
            PlayerPrefs.Reload();
        }

        internal static SceneEntry SceneByIndex(int index) { return Known(scenes.FirstOrDefault(s => s.index == index), "" + index); }
        internal static SceneEntry SceneByName(string name) { return Known(scenes.FirstOrDefault(s => s.name == name), name); }
        static SceneEntry Known(SceneEntry e, string what)
        {
            if (e == null) Debug.LogError("Scene '" + what + "' couldn't be loaded because it has not been added to the build settings");
            return e;
        }

        internal static void RequestLoad(SceneEntry scene, AsyncOperation op)
        {
            if (scene == null) return;
            pendingScene = scene; pendingOperation = op;
            if (op != null) op.progress = 0.9f;
        }

        // Loads a scene now: the objects not kept by DontDestroyOnLoad are destroyed, the builder runs, unset
        // references get blank placeholders, then Awake and OnEnable run on the new objects.
        public static void LoadScene(int index) { LoadNow(SceneByIndex(index)); }

        static void LoadNow(SceneEntry scene)
        {
            foreach (GameObject go in objects.Where(g => !g.destroyed && g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(go);
            ActiveScene = new Scene { name = scene.name, buildIndex = scene.index };
            built = new List<Component>();
            try { scene.build(); }
            finally
            {
                foreach (Component c in built.ToList()) Placeholders.Fill(c);
                List<Component> added = built;
                built = null;
                foreach (MonoBehaviour b in added.OfType<MonoBehaviour>())
                    if (!b.destroyed && b.gameObject.activeInHierarchy) AwakeAndEnable(b);
            }
            screen.WriteLine("[scene " + scene.index + " " + scene.name + " loaded]");
        }

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(g => !g.destroyed).ToList(); }

        internal static void ComponentAdded(Component c)
        {
            if (built != null) built.Add(c);
            if (!(c is MonoBehaviour b)) return;
            behaviours.Add(b);
            if (built == null && !Cloner.Cloning && b.gameObject.activeInHierarchy) AwakeAndEnable(b);
        }

        internal static void AwakeAndEnable(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; b.CallMethod("Awake"); }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) b.CallMethod("OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            if (built != null || !go.activeInHierarchy) return;
            foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>(false)) AwakeAndEnable(b);
        }

        internal static void Deactivate(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !mb.awoken) return;
            if (mb.enabled) mb.CallMethod("OnDisable");
            mb.StopAllCoroutines();
        }
        internal static void Enable(Behaviour b)
        {
            if (b is MonoBehaviour mb && built == null) AwakeAndEnable(mb);
        }
        internal static void Disable(Behaviour b)
        {
            if (b is MonoBehaviour mb && mb.awoken) mb.CallMethod("OnDisable");
        }

        internal static void ParentChanged(GameObject go, bool wasActive)
        {
            if (!wasActive && go.activeInHierarchy) Activate(go);
            else if (wasActive && !go.activeInHierarchy)
                foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>(true)) Deactivate(b);
        }

        internal static void ScheduleDestroy(Object obj, float at) { destroyQueue.Add(new KeyValuePair<Object, float>(obj, at)); }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (Component c in go.components.ToList()) Retire(c, active);
                go.transform.SetParentSilently(null);
                go.OnDestroyedByEngine();
                objects.Remove(go);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                Retire(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else obj.OnDestroyedByEngine();
        }

        static void Retire(Component c, bool active)
        {
            if (c is MonoBehaviour b)
            {
                if (b.awoken)
                {
                    if (active && b.enabled) b.CallMethod("OnDisable");
                    b.CallMethod("OnDestroy");
                }
                b.StopAllCoroutines();
                b.CancelInvoke();
                behaviours.Remove(b);
            }
            c.OnDestroyedByEngine();
        }

        public static void ReportException(Exception e, Object context)
        {
            Exceptions.Add(e);
            Console.Error.WriteLine("Exception in " + (ReferenceEquals(context, null) ? "?" : context.GetType().Name) + ": " + e);
        }

        static bool Running(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        // Destroyed before its first frame (Destroy in Awake): Unity never starts it.
        static bool Doomed(MonoBehaviour b)
        {
            foreach (var d in destroyQueue)
            {
                if (d.Value > Time.time) continue;
                if (ReferenceEquals(d.Key, b)) return true;
                for (Transform t = b.transform; t != null; t = t.parent) if (ReferenceEquals(d.Key, t.gameObject)) return true;
            }
            return false;
        }

        // One frame of the player loop.
        public static void Frame()
        {
            List<MonoBehaviour> all = behaviours.ToList();
            foreach (MonoBehaviour b in all)
                if (Running(b) && b.awoken && !b.started && !Doomed(b)) { b.started = true; b.CallMethod("Start"); }
            Physics.SendTriggers();
            foreach (MonoBehaviour b in all) if (Running(b) && b.started) b.CallMethod("Update");
            foreach (MonoBehaviour b in all) if (!b.destroyed && b.gameObject.activeInHierarchy) b.RunInvocations();
            foreach (MonoBehaviour b in all)
                if (!b.destroyed && b.gameObject.activeInHierarchy)
                    foreach (Coroutine c in b.coroutines.ToList()) if (!c.WaitsForEndOfFrame) c.Step();
            foreach (MonoBehaviour b in all) if (Running(b) && b.started) b.CallMethod("LateUpdate");
            // a camera's scripts after it renders
            foreach (MonoBehaviour b in all) if (Running(b) && b.started && b.GetComponent<Camera>() is Camera cam && cam.enabled) b.CallMethod("OnPostRender");
            foreach (MonoBehaviour b in all)
                if (!b.destroyed && b.gameObject.activeInHierarchy)
                    foreach (Coroutine c in b.coroutines.ToList()) if (c.WaitsForEndOfFrame) c.Step();
            foreach (var d in destroyQueue.Where(d => d.Value <= Time.time).ToList()) { destroyQueue.Remove(d); DestroyNow(d.Key); }
            if (pendingScene != null && (pendingOperation == null || pendingOperation.allowSceneActivation))
            {
                SceneEntry scene = pendingScene; AsyncOperation op = pendingOperation;
                pendingScene = null; pendingOperation = null;
                LoadNow(scene);
                if (op != null) { op.progress = 1f; op.isDone = true; }
            }
            PlayerPrefs.Flush();
            Input.EndFrame();
            Time.Advance();
        }

        public static void RunFrames(int count) { for (int i = 0; i < count && !QuitRequested; i++) Frame(); }
        public static void RunSeconds(float seconds) { RunFrames(Mathf.CeilToInt(seconds / Time.Step)); }

        public static void Quit()
        {
            foreach (MonoBehaviour b in behaviours.ToList()) if (b.awoken && !b.destroyed) b.CallMethod("OnApplicationQuit");
            PlayerPrefs.Save();
            QuitRequested = true;
        }

        // The text touch device and screen: one command a line until `quit` or the end of the input.
        public static void RunConsole(TextReader input, TextWriter output)
        {
            screen = output;
            string line;
            while (!QuitRequested && (line = input.ReadLine()) != null)
            {
                string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                string arg = words.Length > 1 ? words[1].Trim() : "";
                if (!Command(words[0], arg, output)) output.WriteLine("commands: click NAME, tap NAME, drag NAME DX DY, key KEYCODE, link URL, wait SECONDS, show, quit");
            }
            if (!QuitRequested) Quit();
        }

        public static bool Command(string verb, string arg, TextWriter output)
        {
            switch (verb)
            {
                case "quit": Quit(); return true;
                case "show": Show(output, arg); return true;
                case "wait":
                    float seconds;
                    RunSeconds(float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds) ? seconds : 1f);
                    return true;
                case "key":
                    KeyCode key;
                    if (!Enum.TryParse(arg, true, out key)) { output.WriteLine("no key " + arg); return true; }
                    Input.Press(key);
                    Frame();
                    return true;
                case "link":
                    AppsFlyer.OpenLink(arg);
                    Frame();
                    return true;
                case "drag":
                    // NAME DX DY: the name may hold spaces, the move is the last two words
                    string[] words = arg.Split(' ');
                    float dx = 0, dy = 0;
                    GameObject dragged = words.Length < 3 || !float.TryParse(words[words.Length - 2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out dx)
                        || !float.TryParse(words[words.Length - 1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out dy)
                        ? null : FindTarget(string.Join(" ", words.Take(words.Length - 2)));
                    if (dragged == null) { output.WriteLine("drag NAME DX DY: no active object " + arg); return true; }
                    Drag(dragged, new Vector2(dx, dy));
                    return true;
                case "click":
                case "tap":
                    GameObject target = FindTarget(arg);
                    if (target == null) { output.WriteLine("no active object " + arg); return true; }
                    try { if (verb == "click") Click(target); else Tap(target); }
                    catch (Exception e) { ReportException(e, target); }
                    Frame();
                    return true;
            }
            return false;
        }

        // NAME (a * in it stands for any text), a path A/B/C, or NAME#N for the N-th active object of that name, in the
        // text screen's order.
        static GameObject FindTarget(string arg)
        {
            int n = 0;
            int hash = arg.LastIndexOf('#');
            if (hash > 0 && int.TryParse(arg.Substring(hash + 1), out n)) arg = arg.Substring(0, hash);
            if (arg.Contains("/")) return GameObject.Find(arg);
            // a * stands for any text
            var pattern = new System.Text.RegularExpressions.Regex("^" + System.Text.RegularExpressions.Regex.Escape(arg).Replace("\\*", ".*") + "$");
            return LiveObjects().Where(g => g.transform.parent == null && g.activeInHierarchy).SelectMany(g => Active(g.transform))
                .Where(t => pattern.IsMatch(t.name)).Select(t => t.gameObject).Skip(n).FirstOrDefault();
        }

        // active objects in the order the text screen shows them
        static IEnumerable<Transform> Active(Transform t)
        {
            yield return t;
            foreach (Transform c in t.children.ToList())
                if (c.gameObject.activeSelf) foreach (Transform d in Active(c)) yield return d;
        }

        // Where the finger lands on an object: a world object's point on the screen, a UI object's position.
        static Vector3 ScreenPoint(GameObject target)
        {
            Vector3 at = target.transform.position;
            bool world = target.GetComponent<Collider>() != null || target.GetComponent<Renderer>() != null;
            if (world && Camera.main != null) at = Camera.main.WorldToScreenPoint(at);
            return new Vector3(at.x, at.y, 0f);
        }

        public static void Click(GameObject target)
        {
            Input.PressMouse(ScreenPoint(target), false);
            var button = target.GetComponent<UI.Button>();
            if (button != null) { if (button.interactable && button.enabled) button.onClick.Invoke(); return; }
            var toggle = target.GetComponent<UI.Toggle>();
            if (toggle != null) { if (toggle.interactable) toggle.isOn = !toggle.isOn; return; }
            var data = new EventSystems.PointerEventData();
            bool handled = false;
            foreach (var h in target.GetComponents<EventSystems.IPointerDownHandler>()) { h.OnPointerDown(data); handled = true; }
            foreach (var h in target.GetComponents<EventSystems.IPointerUpHandler>()) { h.OnPointerUp(data); handled = true; }
            if (!handled) MouseMessages(target);
        }

        // The finger lands on the object: EasyTouch's touch events, or else Unity's mouse messages; then the event
        // system's pointer down, up and click, each to the object or the first of its parents that handles it.
        public static void Tap(GameObject target)
        {
            Pointed = target;
            Input.PressMouse(ScreenPoint(target), false);
            try
            {
                if (TouchDown == null && TouchUp == null) MouseMessages(target);
                else { TouchDown?.Invoke(target); TouchUp?.Invoke(target); }
                var data = new EventSystems.PointerEventData();
                Bubble<EventSystems.IPointerDownHandler>(target, h => h.OnPointerDown(data));
                Bubble<EventSystems.IPointerUpHandler>(target, h => h.OnPointerUp(data));
                Bubble<EventSystems.IPointerClickHandler>(target, h => h.OnPointerClick(data));
            }
            finally { Pointed = null; }
        }

        // The finger lands on the object (pointer down), moves by `by` pixels, at most 50 a frame and over half a
        // second at least, with the button held (EasyTouch's drag, the scroll view it is on), then lifts (pointer up).
        public static void Drag(GameObject target, Vector2 by)
        {
            int steps = Mathf.Max(10, Mathf.CeilToInt(Mathf.Max(Mathf.Abs(by.x), Mathf.Abs(by.y)) / 50f));
            var data = new EventSystems.PointerEventData();
            UI.ScrollRect scroll = target.GetComponentInParent<UI.ScrollRect>();
            Pointed = target;
            Input.PressMouse(ScreenPoint(target), true);
            Bubble<EventSystems.IPointerDownHandler>(target, h => h.OnPointerDown(data));
            Pointed = null;
            Frame();
            Vector2 step = by * (1f / steps);
            for (int i = 0; i < steps; i++)
            {
                Input.MoveMouse(step);
                try
                {
                    Dragged?.Invoke(target, step);
                    if (scroll != null) scroll.Drag(step);
                }
                catch (Exception e) { ReportException(e, target); }
                Frame();
            }
            Input.ReleaseMouse();
            Bubble<EventSystems.IPointerUpHandler>(target, h => h.OnPointerUp(data));
            Frame();
        }

        static void Bubble<T>(GameObject target, Action<T> send)
        {
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                T[] handlers = t.gameObject.GetComponents<T>();
                if (handlers.Length == 0) continue;
                foreach (T h in handlers)
                {
                    try { send(h); }
                    catch (Exception e) { ReportException(e, h as Object); }
                }
                return;
            }
        }

        static void MouseMessages(GameObject target)
        {
            target.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
            target.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
            target.SendMessage("OnMouseUpAsButton", null, SendMessageOptions.DontRequireReceiver);
        }

        // The text screen: the active scene and its active objects with their texts, or one object's subtree; an object
        // scaled to nothing is not seen. A childless object with a text is shown in its parent's line; childless objects
        // with no text are left out unless they can be clicked or are a camera; repeated identical lines are counted.
        public static void Show(TextWriter output, string name = "")
        {
            output.WriteLine("scene " + ActiveScene.buildIndex + " " + ActiveScene.name + ", time " + Time.time.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
            IEnumerable<Transform> roots = name.Length > 0
                ? new[] { FindTarget(name) }.Where(g => g != null).Select(g => g.transform)
                : LiveObjects().Where(g => g.transform.parent == null && g.activeInHierarchy).Select(g => g.transform);
            Write(Lines(roots, 1), output);
        }

        static string Texts(Transform t)
        {
            return string.Join(" ", t.gameObject.components.OfType<IShownText>().Select(s => s.ShownText)
                .Where(s => !string.IsNullOrEmpty(s)).Select(s => "\"" + s.Replace("\n", " ") + "\""));
        }

        static bool Leaf(Transform t) { return !t.children.Any(c => c.gameObject.activeSelf); }

        static List<string> Lines(IEnumerable<Transform> items, int depth)
        {
            var lines = new List<string>();
            foreach (Transform t in items)
            {
                if (t.localScale == Vector3.zero) continue;   // scaled to nothing: not seen (a window closed in place)
                var shown = t.children.Where(c => c.gameObject.activeSelf && c.localScale != Vector3.zero).ToList();
                string text = Texts(t);
                foreach (Transform c in shown.Where(c => Leaf(c) && Texts(c).Length > 0))
                    text += (text.Length > 0 ? " " : "") + "[" + c.name + ": " + Texts(c) + "]";
                List<string> below = Lines(shown.Where(c => !(Leaf(c) && Texts(c).Length > 0)), depth + 1);
                Camera camera = t.GetComponent<Camera>();
                if (text.Length == 0 && below.Count == 0 && depth > 1 && t.GetComponent<UI.Selectable>() == null && camera == null) continue;
                // a shown object in the world (not on the UI) tells its height, a camera where it looks to and how wide
                bool world = t.GetComponent<Renderer>() != null || shown.Any(c => Leaf(c) && c.GetComponent<Renderer>() != null);
                string at = text.Length > 0 && world ? " (y " + t.position.y.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + ")" : "";
                if (camera != null) at = " (facing " + Mathf.RoundToInt(t.eulerAngles.y) + "°, field of view " + Mathf.RoundToInt(camera.fieldOfView) + "°)";
                lines.Add(new string(' ', depth * 2) + t.name + at + (text.Length > 0 ? ": " + text : ""));
                lines.AddRange(below);
            }
            return lines;
        }

        static void Write(List<string> lines, TextWriter output)
        {
            for (int i = 0; i < lines.Count; )
            {
                int n = 1;
                while (i + n < lines.Count && lines[i + n] == lines[i]) n++;
                output.WriteLine(lines[i] + (n > 1 ? "  (x" + n + ")" : ""));
                i += n;
            }
        }
    }

    // A component whose text the text screen shows (UI Text, TextMesh).
    public interface IShownText { string ShownText { get; } }
}
