// Stand-in for UnityEngine.Events and UnityEngine.UI: events keep the inspector's persistent listeners
// (target and method name) and the listeners added at run time; the UI parts hold their state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        [NonSerialized] internal List<(Object target, string method)> persistent = new List<(Object, string)>();
        [NonSerialized] internal List<Delegate> runtime = new List<Delegate>();

        /// <summary>The inspector's wiring: a method of a target object, copied with the object by Instantiate.</summary>
        public void AddPersistentListener(Object target, string methodName) { persistent.Add((target, methodName)); }

        internal UnityEventBase CopyFor(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (var p in persistent) copy.persistent.Add((map.TryGetValue(p.target, out var t) ? t : p.target, p.method));
            return copy;
        }

        protected void Call(params object[] args)
        {
            foreach (var p in persistent.ToList())
            {
                if (!p.target) continue;
                var m = p.target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                    .First(x => x.Name == p.method && x.GetParameters().Length <= args.Length);
                m.Invoke(p.target, m.GetParameters().Length == 0 ? null : args);
            }
            foreach (var d in runtime.ToList()) d.DynamicInvoke(args);
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { runtime.Add(call); }
        public void Invoke() { Call(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { runtime.Add(call); }
        public void Invoke(T0 arg0) { Call(arg0); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }
    public class Text : Graphic { public string text = ""; }
    public class Image : Graphic { public Sprite sprite; }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        /// <summary>
        /// Nothing here invokes onClick on a pointer click or checks interactable. In Unity the
        /// event system calls it on a click only while the button is active and interactable.
        /// </summary>
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleGroup m_Group;

        public ToggleGroup group { get { return m_Group; } set { m_Group = value; } }

        /// <summary>A change calls the listeners; turning on turns the others of its group off. The group's last
        /// toggle stays on unless the group allows switching off, and then calls its listeners with true.</summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (m_Group && (value || !m_Group.allowSwitchOff && !m_Group.Members().Any(t => t.isOn)))
                {
                    m_IsOn = true;
                    foreach (var other in m_Group.Members()) if (other != this) other.isOn = false;
                }
                onValueChanged.Invoke(m_IsOn);
            }
        }
    }

    public class ToggleGroup : Behaviour
    {
        public bool allowSwitchOff;
        internal IEnumerable<Toggle> Members()
        {
            // Finds every Toggle in the scene that names this group, including inactive or
            // disabled ones, unlike Unity, whose group holds only enabled toggles.
            return Engine.sceneObjects.SelectMany(g => g.components.OfType<Toggle>()).Where(t => t.group == this).ToList();
        }
        public void SetAllTogglesOff()
        {
            bool keep = allowSwitchOff;
            allowSwitchOff = true;
            foreach (var t in Members()) t.isOn = false;
            allowSwitchOff = keep;
        }
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
        public RectTransform viewport;
    }

    public class GridLayoutGroup : Behaviour
    {
        public Vector2 cellSize;
        public Vector2 spacing;
    }
}
