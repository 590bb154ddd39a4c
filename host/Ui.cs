using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Object = UnityEngine.Object;

namespace GameHost
{
    /// <summary>Builds scene objects the way the scene files hold them: named, parented, with their components.</summary>
    public static class Ui
    {
        public static GameObject Obj(string name, GameObject parent = null, bool active = true)
        {
            GameObject g = new GameObject(name);
            if (parent != null) g.transform.SetParent(parent.transform, false);
            g.SetActive(active);
            return g;
        }

        public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
        {
            return Obj(name, parent, active).AddComponent<T>();
        }

        public static RectTransform Rect(string name, GameObject parent = null, bool active = true)
        {
            return Add<RectTransform>(name, parent, active);
        }

        /// <summary>A joystick knob, its start position x units from the canvas's middle, low down, and what its
        /// drag events call on a target (a copy of the knob's object calls the copied target).</summary>
        public static Joystick Knob(string name, GameObject canvas, float x, Object target, Action<Object> onDrag)
        {
            RectTransform r = Rect(name, canvas);
            r.anchoredPosition = new Vector2(x, -250);
            r.gameObject.AddComponent<DragTrigger>().onDrag.AddPersistentListener(target, onDrag);
            return r.gameObject.AddComponent<Joystick>();
        }

        public static Text Text(string name, GameObject parent = null, string text = "")
        {
            Text t = Add<Text>(name, parent);
            t.text = text;
            return t;
        }

        public static Button Button(string name, GameObject parent, Action onClick, bool active = true)
        {
            Button b = Add<Button>(name, parent, active);
            if (onClick != null) b.onClick.AddListener(() => onClick());
            return b;
        }

        public static Dropdown Dropdown(string name, GameObject parent, Action<Dropdown> onChange)
        {
            Dropdown d = Add<Dropdown>(name, parent);
            d.onValueChanged.AddListener(v => onChange(d));
            return d;
        }

        public static CanvasGroup Group(string name, GameObject parent, float alpha)
        {
            CanvasGroup g = Add<CanvasGroup>(name, parent);
            g.alpha = alpha;
            g.interactable = g.blocksRaycasts = alpha > 0;
            return g;
        }

        public static T[] Many<T>(int n, Func<int, T> make)
        {
            T[] a = new T[n];
            for (int i = 0; i < n; i++) a[i] = make(i);
            return a;
        }

        /// <summary>Blank placeholder art: one sprite per name.</summary>
        public static Sprite[] Sprites(string prefix, int n) { return Many(n, i => new Sprite(prefix + i)); }

        /// <summary>Blank placeholder sound of the given length.</summary>
        public static AudioClip Clip(string name, float length = 0.5f) { return new AudioClip(name, length); }
    }
}
