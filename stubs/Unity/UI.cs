// Stand-in for the Unity engine: the UI controls, events and event system that the scripts use.
// Controls hold their values and fire their events; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using Object = UnityEngine.Object;

namespace UnityEngine
{
    public sealed class Canvas : Behaviour { }

    public struct UIVertex
    {
        public Vector3 position;
        public Vector4 uv0;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>The listeners of an event. Instantiate gives the copy its own event whose listeners on
    /// objects of the copied tree call their copies, as Unity does with the inspector's bindings.</summary>
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> listeners = new List<Delegate>();

        /// <summary>
        /// Every listener is carried over, including those added at run time with AddListener,
        /// whereas Unity's Instantiate copies only an event's persistent listeners and leaves
        /// runtime ones behind.
        /// </summary>
        internal UnityEventBase Copy(Func<Object, Object> remap)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (var l in listeners)
                copy.listeners.Add(l.Target is Object o && remap(o) != o ? Delegate.CreateDelegate(l.GetType(), remap(o), l.Method) : l);
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (UnityAction l in listeners.ToList()) l(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> l in listeners.ToList()) l(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }
    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
        internal override void OnEngineEnable() => current = this;
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
    }
    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged { get; } = new ToggleEvent();
        bool on = true;
        public bool isOn
        {
            get => on;
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged { get; } = new SliderEvent();
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1;
        float v;
        public float value
        {
            get => v;
            set { var c = Mathf.Clamp(value, minValue, maxValue); if (c == v) return; v = c; onValueChanged.Invoke(c); }
        }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged { get; } = new OnChangeEvent();
        string t = "";
        public string text
        {
            get => t;
            set { value ??= ""; if (t == value) return; t = value; onValueChanged.Invoke(value); }
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public OptionData(string text) => this.text = text;
            public string text { get; set; }
        }
        public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged { get; } = new DropdownEvent();
        public List<OptionData> options { get; } = new List<OptionData>();
        int v;
        public int value
        {
            get => v;
            // The new index is stored as given with no clamp to the options list, unlike Unity's
            // Dropdown, which clamps the value to the range of its option indices.
            set { if (v == value) return; v = value; onValueChanged.Invoke(value); }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public float verticalNormalizedPosition { get; set; } = 1;
    }

    /// <summary>Collects vertices and triangles in the order given and writes them into a mesh.</summary>
    public class VertexHelper : IDisposable
    {
        readonly List<Vector3> verts = new List<Vector3>();
        readonly List<int> tris = new List<int>();
        /// <summary>
        /// Only a vertex's position is kept and FillMesh sets only vertices and triangles, while
        /// Unity's VertexHelper also keeps colours, UVs, normals and tangents and writes them into
        /// the mesh.
        /// </summary>
        public void AddVert(UIVertex v) => verts.Add(v.position);
        public void AddTriangle(int idx0, int idx1, int idx2) => tris.AddRange(new[] { idx0, idx1, idx2 });
        public void FillMesh(Mesh mesh) { mesh.vertices = verts.ToArray(); mesh.triangles = tris.ToArray(); }
        public void Dispose() { }
    }
}
