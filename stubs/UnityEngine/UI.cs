// Stand-in for Unity's UI, event system and UnityEvent: Text, Image, GraphicRaycaster,
// PointerEventData with the drag handler interfaces, UnityEvent and UnityAction. They keep the
// state the code sets; input is whatever the host hands to the handlers.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour { }

    public sealed class Text : Graphic
    {
        [SerializeField] private string m_Text = "";
        public string text { get { return m_Text; } set { m_Text = value; } }
    }

    public sealed class Image : Graphic
    {
        [SerializeField] private Sprite m_Sprite;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
    }

    public sealed class GraphicRaycaster : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}
