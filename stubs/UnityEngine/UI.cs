// Stand-in for Unity's UnityEngine.UI, UnityEngine.Events and UnityEngine.EventSystems: widgets
// keep their values and fire their events on a change; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    public abstract class UnityEventBase
    {
        protected List<Delegate> calls = new();
        internal UnityEventBase Clone()
        {
            var c = (UnityEventBase)MemberwiseClone();
            c.calls = new List<Delegate>(calls);
            return c;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (UnityAction c in calls.ToArray()) c(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 a) { foreach (UnityAction<T0> c in calls.ToArray()) c(a); }
    }

    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) => calls.Add(call);
        public void Invoke(T0 a, T1 b, T2 c) { foreach (UnityAction<T0, T1, T2> d in calls.ToArray()) d(a, b, c); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public struct ColorBlock { public Color normalColor; }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public ColorBlock colors = new() { normalColor = Color.white };
    }

    public class Button : Selectable
    {
        /// <summary>
        /// Nothing in this stub invokes it, so listeners run only when code calls onClick.Invoke,
        /// while in Unity a click on an interactable button fires them.
        /// </summary>
        public UnityEvent onClick = new();
    }

    public class InputField : Selectable
    {
        public string text = "";
    }

    public class Slider : Selectable
    {
        float _value;
        public float minValue, maxValue = 1;
        public UnityEvent<float> onValueChanged = new();
        // Kept within minValue..maxValue; the event fires on a change.
        public float value
        {
            get => _value;
            set
            {
                var v = Mathf.Clamp(value, minValue, maxValue);
                if (v == _value) return;
                _value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Toggle : Selectable
    {
        bool _isOn;
        public UnityEvent<bool> onValueChanged = new();
        public bool isOn
        {
            get => _isOn;
            set
            {
                if (value == _isOn) return;
                _isOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData { public string text; }
        int _value;
        public List<OptionData> options = new();
        public Text captionText;
        public UnityEvent<int> onValueChanged = new();
        // Picking an entry shows it in the caption; the event fires on a change.
        public int value
        {
            get => _value;
            set
            {
                // An index past the last option is stored as given and leaves the caption as it
                // was, while Unity clamps the value into the option range.
                if (value < options.Count) captionText.text = options[value].text;
                if (value == _value) return;
                _value = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
    }

    public class EventTrigger : MonoBehaviour
    {
        public virtual void OnPointerClick(PointerEventData eventData) { }
    }
}

namespace UnityEngine
{
    public static class RectTransformUtility
    {
        // An overlay canvas: the local point is the screen point less the rect's position.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }
}
