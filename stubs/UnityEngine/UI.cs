// Stand-in for Unity's UI (UnityEngine.UI: Text, Image, Button, Dropdown, InputField), CanvasGroup
// and UnityEvent. Runtime listeners are kept per object; the listeners a scene wires up
// ("persistent", given with their target) are copied by Instantiate onto the copied target.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase CopyPersistent(Dictionary<Object, Object> map);
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        readonly List<KeyValuePair<Object, Action<Object>>> persistent = new List<KeyValuePair<Object, Action<Object>>>();

        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        /// <summary>Stand-in API: a call the scene file would hold, on a target object.</summary>
        public void AddPersistentListener(Object target, Action<Object> call) { persistent.Add(new KeyValuePair<Object, Action<Object>>(target, call)); }

        public void Invoke()
        {
            foreach (KeyValuePair<Object, Action<Object>> p in persistent.ToArray()) Guard(() => p.Value(p.Key));
            foreach (UnityAction c in calls.ToArray()) Guard(() => c());
        }

        internal static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Engine.LogException(e); }
        }

        internal override UnityEventBase CopyPersistent(Dictionary<Object, Object> map)
        {
            UnityEvent e = (UnityEvent)Activator.CreateInstance(GetType());
            foreach (KeyValuePair<Object, Action<Object>> p in persistent)
            {
                Object t;
                e.persistent.Add(new KeyValuePair<Object, Action<Object>>(map.TryGetValue(p.Key, out t) ? t : p.Key, p.Value));
            }
            return e;
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveAllListeners() { calls.Clear(); }

        public void Invoke(T0 arg)
        {
            foreach (UnityAction<T0> c in calls.ToArray()) UnityEvent.Guard(() => c(arg));
        }

        internal override UnityEventBase CopyPersistent(Dictionary<Object, Object> map) { return (UnityEventBase)Activator.CreateInstance(GetType()); }
    }
}

namespace UnityEngine
{
    public sealed class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        float fill = 1;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Dropdown : Behaviour
    {
        public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged = new DropdownEvent();
        int current;

        /// <summary>Setting a different value fires onValueChanged, as in Unity.</summary>
        public int value
        {
            get { return current; }
            // This setter accepts any int, unlike Unity's Dropdown, which clamps the value to the
            // options list and ignores a set while playing if the list is empty.
            set
            {
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class InputField : Behaviour
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public int characterLimit;
        string current = "";

        public string text
        {
            get { return current; }
            set
            {
                string v = value ?? "";
                if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
                if (current == v) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
