// Stand-in for Unity's UI (UnityEngine.UI) and events (UnityEngine.Events): state only, nothing is drawn.
// UnityEvent.AddPersistentListener is stand-in only: a call wired in the Inspector, kept by Instantiate.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        [NonSerialized] private readonly List<UnityAction> _listeners = new List<UnityAction>();
        private readonly List<KeyValuePair<Object, string>> _persistent = new List<KeyValuePair<Object, string>>();

        public void AddListener(UnityAction call)
        {
            _listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            _listeners.Clear();
        }

        public void AddPersistentListener(Object target, string methodName)
        {
            _persistent.Add(new KeyValuePair<Object, string>(target, methodName));
        }

        public void Invoke()
        {
            foreach (var call in _persistent.ToArray())
            {
                // Only a parameterless method is looked up here, so in this stub a persistent call
                // can pass no argument, unlike Unity, whose persistent calls can also pass one
                // fixed int, float, string, bool or object argument.
                call.Key.GetType().GetMethod(call.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(call.Key, null);
            }
            foreach (var listener in _listeners.ToArray())
            {
                listener();
            }
        }

        internal UnityEvent CloneMapped(Func<Object, Object> map)
        {
            var copy = (UnityEvent)Activator.CreateInstance(GetType());
            foreach (var call in _persistent)
            {
                copy._persistent.Add(new KeyValuePair<Object, string>(map(call.Key), call.Value));
            }
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class UIBehaviour : MonoBehaviour
    {
    }

    public class Graphic : UIBehaviour
    {
        [SerializeField] private Color _color = Color.white;

        public Color color { get { return _color; } set { _color = value; } }
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] private string _text = "";
        [SerializeField] private TextAnchor _alignment;

        /// <summary>
        /// Setting null keeps null in this stub, so the getter can return null; Unity's Text stores
        /// an empty string for a null or empty value instead.
        /// </summary>
        public string text { get { return _text; } set { _text = value; } }
        public TextAnchor alignment { get { return _alignment; } set { _alignment = value; } }
    }

    public class Image : MaskableGraphic
    {
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] private Texture _texture;

        public Texture texture { get { return _texture; } set { _texture = value; } }
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] private bool _interactable = true;

        public bool interactable { get { return _interactable; } set { _interactable = value; } }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] private ButtonClickedEvent _onClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return _onClick; } }
    }

    public class ScrollRect : UIBehaviour
    {
        [SerializeField] private RectTransform _content;
        [SerializeField] private bool _inertia = true;

        public RectTransform content { get { return _content; } set { _content = value; } }
        public bool inertia { get { return _inertia; } set { _inertia = value; } }
        public Vector2 velocity { get; set; }

        public void StopMovement()
        {
            velocity = Vector2.zero;
        }
    }
}
