// Plain stand-in for Unity's UI, events and scene loading, not the engine: texts, images, buttons,
// sliders, dropdowns and pointer handlers hold their values and fire their listeners; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        protected List<Delegate> calls = new List<Delegate>();

        // A copy whose listeners are passed through remap (Instantiate points them at the copy).
        internal UnityEventBase Copy(Func<Delegate, Delegate> remap)
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.calls = calls.Select(remap).ToList();
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray()) call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg)
        {
            foreach (UnityAction<T0> call in calls.ToArray()) call(arg);
        }
    }
}

namespace UnityEngine.UI
{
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
        public float fillAmount = 1;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    /// <summary>A slider's or dropdown's value: setting it to another value fires onValueChanged.</summary>
    public class ValueControl<T> : Selectable
    {
        [SerializeField] T current;
        public UnityEvent<T> onValueChanged = new UnityEvent<T>();

        public T value
        {
            get => current;
            set
            {
                if (Equals(current, value)) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : ValueControl<float> { }

    public class Dropdown : ValueControl<int> { }

    /// <summary>Pointer down and up handlers, as an event trigger on a button or an area sets them.</summary>
    public class PointerHandler : Behaviour
    {
        public UnityEvent onPointerDown = new UnityEvent();
        public UnityEvent onPointerUp = new UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame: every object not kept is destroyed and the named scene is built.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
