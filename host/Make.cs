using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>Small builders for the scenes' objects. All art is a blank placeholder.</summary>
    static class Make
    {
        public static readonly Sprite Blank = new Sprite { name = "blank" };

        public static GameObject Obj(string name, GameObject parent = null, string tag = null, bool active = true)
        {
            var go = new GameObject(name);
            return Place(go, parent, tag, active);
        }

        /// <summary>A UI object: a RectTransform with a blank Image.</summary>
        public static GameObject Ui(string name, GameObject parent = null, string tag = null, bool active = true)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.AddComponent<Image>().sprite = Blank;
            return Place(go, parent, tag, active);
        }

        static GameObject Place(GameObject go, GameObject parent, string tag, bool active)
        {
            if (parent != null) go.transform.SetParent(parent.transform, false);
            if (tag != null) go.tag = tag;
            if (!active) go.SetActive(false);
            return go;
        }

        /// <summary>Adds a component and sets its inspector values.</summary>
        public static T With<T>(this GameObject go, Action<T> init = null) where T : Component
        {
            var c = go.AddComponent<T>();
            init?.Invoke(c);
            return c;
        }

        /// <summary>A world object at (x, y, z).</summary>
        public static GameObject World(string name, float x, float y, float z, string tag = null, bool active = true)
        {
            var go = Obj(name, null, tag, active);
            go.transform.position = new Vector3(x, y, z);
            return go;
        }

        /// <summary>A 2D probe parked at (x, y): script T, a small 2D box and a body, so it gets 2D contacts.</summary>
        public static T Probe<T>(string name, float x, float y) where T : Component
        {
            var go = World(name, x, y, 0);
            go.AddComponent<BoxCollider2D>().size = new Vector2(0.1f, 0.1f);
            go.AddComponent<Rigidbody2D>();
            return go.AddComponent<T>();
        }

        /// <summary>A button carrying script T whose tap runs click(T); its inspector values are set by the caller.</summary>
        public static T Button<T>(string name, GameObject parent, Func<T, UnityAction> click, string tag = null, bool active = true) where T : Component
        {
            var go = Button(name, parent, null, tag, active);
            var c = go.AddComponent<T>();
            go.GetComponent<Button>().onClick.AddListener(click(c));
            return c;
        }

        public static GameObject Button(string name, GameObject parent, UnityAction click, string tag = null, bool active = true)
        {
            var go = Ui(name, parent, tag, active);
            var b = go.AddComponent<Button>();
            if (click != null) b.onClick.AddListener(click);
            return go;
        }

        public static Toggle Toggle(string name, GameObject parent, bool on)
        {
            var t = Ui(name, parent).AddComponent<Toggle>();
            t.isOn = on;
            return t;
        }

        public static Slider Slider(string name, GameObject parent, float min, float max, float value)
        {
            var s = Ui(name, parent).AddComponent<Slider>();
            s.minValue = min;
            s.maxValue = max;
            s.value = value;
            return s;
        }

        public static Text Label(string name, GameObject parent, string text = "", bool active = true)
        {
            var go = new GameObject(name, typeof(RectTransform));
            Place(go, parent, null, active);
            var t = go.AddComponent<Text>();
            t.text = text;
            return t;
        }

        public static InputField Field(string name, GameObject parent) => Ui(name, parent).AddComponent<InputField>();

        public static RawImage Raw(string name, GameObject parent, bool active = true) =>
            Place(new GameObject(name, typeof(RectTransform)), parent, null, active).AddComponent<RawImage>();

        public static Dropdown Dropdown(string name, GameObject parent, params string[] options)
        {
            var d = Ui(name, parent).AddComponent<Dropdown>();
            d.options.AddRange(options.Select(o => new Dropdown.OptionData(o)));
            return d;
        }

        /// <summary>n blank sprites, for scripts that step through a list of images.</summary>
        public static Sprite[] Blanks(int n) => Enumerable.Repeat(Blank, n).ToArray();

        /// <summary>A label whose text follows the chosen language (changeLang).</summary>
        public static changeLang Translated(string name, GameObject parent, string en, string ru, string de, string es, string fr, string pt, string jp)
        {
            var label = Label(name, parent);
            return label.gameObject.With<changeLang>(c => { c.entxt = en; c.rutxt = ru; c.detxt = de; c.sptxt = es; c.frtxt = fr; c.pttxt = pt; c.jptxt = jp; });
        }

        /// <summary>The UI root of a scene: a canvas and the event system.</summary>
        public static GameObject Canvas()
        {
            Obj("EventSystem").AddComponent<EventSystem>();
            var canvas = Ui("UICanvas");
            canvas.AddComponent<Canvas>();
            return canvas;
        }
    }
}
