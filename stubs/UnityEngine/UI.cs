// Stand-in for Unity's UI (UnityEngine.UI), its events (UnityEngine.Events) and the pointer events
// (UnityEngine.EventSystems) that carry the host's clicks. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Material : Object
    {
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public Material material { get; set; }

        internal override void CopyFrom(Component source, Func<object, object> map)
        {
            color = ((Graphic)source).color;
            material = ((Graphic)source).material;
        }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = string.Empty;

        internal override void CopyFrom(Component source, Func<object, object> map)
        {
            base.CopyFrom(source, map);
            text = ((Text)source).text;
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public void SetNativeSize()
        {
            if (sprite != null) ((RectTransform)transform).sizeDelta = new Vector2(sprite.texture.width, sprite.texture.height);
        }

        internal override void CopyFrom(Component source, Func<object, object> map)
        {
            base.CopyFrom(source, map);
            sprite = ((Image)source).sprite;
        }
    }

    // A click reaches onClick only while the button is interactable. Listeners added by code are not
    // copied by Instantiate, as in Unity.
    public class Button : Behaviour, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
        public bool interactable { get; set; } = true;

        public void OnPointerClick(PointerEventData eventData)
        {
            // There is no pointer-button check: PointerEventData carries no button here, so any
            // click counts, whereas Unity's Button ignores all but the left button.
            if (interactable && gameObject.activeInHierarchy) onClick.Invoke();
        }

        internal override void CopyFrom(Component source, Func<object, object> map)
        {
            interactable = ((Button)source).interactable;
        }
    }
}
