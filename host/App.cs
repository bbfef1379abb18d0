/*
 * Drives the engine from typed commands. The constructor fixes the culture, sends Engine.Log into
 * one output list and builds the Start scene. Run parses a command into a verb and an argument,
 * then applies input, defers a tap, or adds a query result before stepping frames. Step runs
 * Engine.Step and rebuilds the scene whenever a frame requests another one; Load wraps
 * Scenes.Build in BeginScene and EndScene and then runs the first frame. Everything printed
 * (engine log lines, scene notices, queries and caught errors) collects in the one list that
 * TakeOutput returns and empties, so each Run returns only its own text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The app as the host runs it: builds the scenes, runs the frames and takes typed commands.
    /// Engine.DataFolder, WebRoot and Language are read when a scene starts.
    /// </summary>
    public class App
    {
        /// <summary>
        /// Engine log lines, scene notices, query results and error lines all land here; TakeOutput
        /// is the only place it is emptied.
        /// </summary>
        readonly List<string> output = new List<string>();

        public App()
        {
            // The invariant culture makes the float.Parse and int.Parse calls in commands read a
            // dot as the decimal mark on any machine, so "wheel 1.5" means the same everywhere.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Engine.Log = output.Add;
            // Engine.QuitRequested is cleared before the first scene is built, so a request left
            // set earlier does not end this app at once.
            Engine.QuitRequested = false;
            // The constructor returns with Start built and one frame run, so its output is already
            // waiting for the first TakeOutput.
            Load("Start");
        }

        public string Scene { get; private set; }
        public bool Quit => Engine.QuitRequested;

        /// <summary>What was printed since the last call.</summary>
        public string TakeOutput()
        {
            // Each line gets its own trailing newline; with nothing printed the result is the
            // empty string.
            var text = string.Concat(output.Select(l => l + "\n"));
            output.Clear();
            return text;
        }

        /// <summary>Runs one typed command (each runs at least one frame) and gives what it printed.</summary>
        public string Run(string command)
        {
            // The command splits only at the first gap: "set AlphaSlider 0.5" gives the verb "set"
            // and the argument "AlphaSlider 0.5". A blank command gives no parts and the verb "".
            var parts = command.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            string verb = parts.Length > 0 ? parts[0] : "", arg = parts.Length > 1 ? parts[1] : "";
            // Click and set are kept as an action for Step, so they run inside the frame; the
            // other inputs are applied before the frame is stepped.
            Action tap = null;
            try
            {
                switch (verb)
                {
                    case "click": tap = () => Click(Find(arg)); break;
                    case "set": tap = () => Set(arg); break;
                    // A press clears the UI selection before the frame, so a control chosen by an
                    // earlier click does not stay selected.
                    case "down": Mouse(arg); Input.PressMouse(); EventSystem.current?.SetSelectedGameObject(null); break;
                    case "drag": Mouse(arg); break;
                    case "up": Mouse(arg); Input.ReleaseMouse(); break;
                    case "key": Input.PressKey(Enum.Parse<KeyCode>(arg, true)); break;
                    case "wheel": Input.Scroll(float.Parse(arg)); break;
                    // The loop counts from 1 because the Step after the switch runs one more
                    // frame. "wait 5" runs four frames here plus that one, five in all, while
                    // "wait 0" or "wait 1" still runs one. A quit request ends the loop early.
                    case "wait": for (int i = 1; i < int.Parse(arg) && !Quit; i++) Step(); break;
                    case "state": output.Add(State()); break;
                    case "list": output.AddRange(Controls()); break;
                    case "files": output.AddRange(Directory.GetFiles(Application.persistentDataPath).OrderBy(f => f, StringComparer.Ordinal).Select(f => Path.GetFileName(f) + " " + new FileInfo(f).Length)); break;
                    // Quit and unknown verbs return before any frame is run.
                    case "quit": Engine.QuitRequested = true; return TakeOutput();
                    case "": break;
                    default: output.Add("unknown command: " + verb); return TakeOutput();
                }
                // Every other handled verb reaches this line, so each such command advances one
                // frame beyond any wait loop.
                Step(tap);
            }
            catch (Exception e) when (!(e is OutOfMemoryException))
            {
                output.Add("error: " + e.Message);
            }
            return TakeOutput();
        }

        // A tap on a control is taken in the frame, after its pending Starts, as the event system does.
        void Step(Action tap = null)
        {
            // A scene requested during the frame is built at once, so the next command already
            // sees the new scene.
            Engine.Step(tap);
            if (Engine.RequestedScene != null) Load(Engine.RequestedScene);
        }

        /// <summary>Builds a scene and runs its first frame, so its scripts have started.</summary>
        void Load(string scene)
        {
            Engine.BeginScene();
            Scenes.Build(scene);
            Engine.EndScene();
            // Scene is set and announced only after Build returns, so a build that throws leaves
            // the previous name in place.
            Scene = scene;
            output.Add("scene " + scene);
            Step();
        }

        static void Mouse(string arg)
        {
            // Expects "x y"; extra numbers are ignored, and a single number makes xy[1] throw,
            // which Run reports as an error.
            var xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(float.Parse).ToArray();
            Input.MoveMouse(xy[0], xy[1]);
        }

        /// <summary>A tap on a UI control: it becomes the selected object, then a button clicks or a toggle flips.</summary>
        static void Click(GameObject go)
        {
            EventSystem.current?.SetSelectedGameObject(go);
            // Pointer-down handlers on disabled Behaviours are skipped, while handlers that are
            // not Behaviours are always called.
            foreach (var handler in go.GetComponents<IPointerDownHandler>().Where(h => !(h is Behaviour b) || b.enabled)) handler.OnPointerDown(new PointerEventData(EventSystem.current));
            var button = go.GetComponent<Button>();
            var toggle = go.GetComponent<Toggle>();
            // An object carrying both a Button and a Toggle gets both effects, the click first.
            if (button != null && button.interactable) button.onClick.Invoke();
            if (toggle != null && toggle.interactable) toggle.isOn = !toggle.isOn;
        }

        void Set(string arg)
        {
            var parts = arg.Split(' ', 2);
            var go = Find(parts[0]);
            string value = parts.Length > 1 ? parts[1] : "";
            EventSystem.current?.SetSelectedGameObject(go);
            // Components are tried in the order slider, toggle, input field, dropdown, and the
            // first one present decides how the value is read. A toggle turns on only for exactly
            // "on", "true" or "1"; any other text, including none, turns it off.
            if (go.GetComponent<Slider>() is Slider slider && slider != null) slider.value = float.Parse(value);
            else if (go.GetComponent<Toggle>() is Toggle toggle && toggle != null) toggle.isOn = value == "on" || value == "true" || value == "1";
            else if (go.GetComponent<InputField>() is InputField field && field != null) field.text = value;
            else if (go.GetComponent<Dropdown>() is Dropdown drop && drop != null)
            {
                // Options match by exact text, so "set LanguageDropdown Deutsche" selects index 2
                // of the editor's language list.
                int index = drop.options.FindIndex(o => o.text == value);
                if (index < 0) throw new ArgumentException("no option " + value + " in " + parts[0]);
                drop.value = index;
            }
            else throw new ArgumentException(parts[0] + " takes no value");
        }

        /// <summary>An active object by name: NAME, NAME#k (the k-th of that name) or PARENT/NAME.</summary>
        public static GameObject Find(string path)
        {
            // "ClipartDraftsPanel/DeleteDraft#2" gives the ancestor list ["ClipartDraftsPanel"],
            // the name "DeleteDraft" and k = 2, the second match in Engine.Objects order.
            var parts = path.Split('/');
            var last = parts[^1].Split('#');
            int k = last.Length > 1 ? int.Parse(last[1]) : 1;
            // Only objects active in the hierarchy count, so a control under an inactive panel
            // cannot be found until that panel is shown.
            var found = Engine.Objects.Where(o => o.activeInHierarchy && o.name == last[0] && HasAncestors(o, parts[..^1])).ToList();
            if (found.Count < k) throw new ArgumentException("no active object " + path);
            return found[k - 1];
        }

        static bool HasAncestors(GameObject go, string[] names)
        {
            // Ancestors need not be direct parents. For A/B/C the walk climbs from C's parent
            // until it meets B, then keeps climbing above B until it meets A. An empty list skips
            // the loop and matches any object.
            var t = go.transform.parent;
            for (int i = names.Length - 1; i >= 0; i--)
            {
                while (t != null && t.gameObject.name != names[i]) t = t.parent;
                if (t == null) return false;
                t = t.parent;
            }
            return true;
        }

        static IEnumerable<string> Controls()
        {
            var names = Engine.Objects.Where(o => o.activeInHierarchy && o.GetComponent<Selectable>() != null).Select(o => o.name).ToList();
            // A repeated name gets the #k suffix, counting its occurrences up to this one: two
            // active Selectables named DeleteDraft print as DeleteDraft#1 and DeleteDraft#2.
            // Unique names print bare.
            return names.Select((n, i) => names.Count(x => x == n) > 1 ? n + "#" + (names.Take(i + 1).Count(x => x == n)) : n);
        }

        string State()
        {
            var text = "scene=" + Scene;
            var cam = Camera.main;
            var editor = cam == null ? null : cam.GetComponent<normal>();
            // A scene whose main camera lacks the normal component, or a scene with no main
            // camera, reports only its name.
            if (editor == null) return text;
            // The canvas rectangle is paint.pdl's collider bounds projected to screen points, with
            // each corner truncated to whole pixels by the int casts.
            var canvas = cam.GetComponent<Paint>().pdl.GetComponent<Collider>().bounds;
            Vector3 a = cam.WorldToScreenPoint(canvas.min), b = cam.WorldToScreenPoint(canvas.max);
            return text + " mode=" + editor.mode + " keyNum=" + editor.keyNum + " nfr=" + editor.nfr + " playM=" + editor.playM +
                " lines=" + GameObject.FindGameObjectsWithTag("line").Length + " fills=" + GameObject.FindGameObjectsWithTag("zal").Length +
                " selected=" + editor.selector.GetComponent<addsel>().selectedUnits.Count +
                " canvas=" + (int)a.x + "," + (int)a.y + "," + (int)b.x + "," + (int)b.y;
        }
    }
}
