// Stand-in for Unity's engine: UnityEngine.UI, UnityEngine.EventSystems and UnityEngine.Events as
// far as the scripts use them, with layout groups laid out by Canvas.ForceUpdateCanvases.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Events
{
    /// <summary>
    /// Imitates the UI types the scripts touch: events that call their listeners, pointer handler
    /// interfaces, buttons and toggles, a scroll rect that moves its content by normalized
    /// positions and by drags, and layout groups. Canvas.ForceUpdateCanvases lays those groups out
    /// deepest first, so a parent group measures children that are already laid out.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] private List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { (listeners = listeners ?? new List<UnityAction>()).Add(call); }
        public void Invoke() { if (listeners != null) foreach (var l in listeners.ToArray()) l(); }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized] private List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { (listeners = listeners ?? new List<UnityAction<T0>>()).Add(call); }
        public void Invoke(T0 arg0) { if (listeners != null) foreach (var l in listeners.ToArray()) l(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Start() { }
    }

    /// <summary>While it is disabled, the host's pointer events reach no object.</summary>
    public class EventSystem : UIBehaviour { }

    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 delta;
    }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        /// <summary>Lays out every active layout group, the innermost first.</summary>
        public static void ForceUpdateCanvases()
        {
            var groups = Host.behaviours.OfType<LayoutGroup>().Where(g => g && g.isActiveAndEnabled)
                .OrderByDescending(g => depth(g.transform)).ToArray();
            foreach (var g in groups)
            {
                g.CalculateLayoutInputHorizontal();
                g.CalculateLayoutInputVertical();
                g.SetLayoutHorizontal();
                g.SetLayoutVertical();
            }
        }

        private static int depth(Transform t) { return t.parent == null ? 0 : 1 + depth(t.parent); }
    }
}

namespace UnityEngine.UI
{
    public class CanvasScaler : UIBehaviour { }

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        protected virtual void UpdateMaterial() { }
    }

    public class Image : Graphic
    {
        public enum Type { Simple, Filled }
        public Sprite sprite;
        public Type type;
        /// <summary>
        /// A plain field with no clamp here, whereas Unity's Image.fillAmount clamps whatever is
        /// set to the range 0 to 1.
        /// </summary>
        public float fillAmount = 1;
        public bool fillClockwise = true;
    }

    public class Text : Graphic
    {
        private string m_Text = string.Empty;
        /// <summary>
        /// Null is stored as given here, whereas Unity's Text turns a null text into an empty
        /// string.
        /// </summary>
        public string text { get { return m_Text; } set { m_Text = value; } }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();
        public void OnPointerClick(PointerEventData eventData) { if (interactable) onClick.Invoke(); }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        private bool m_IsOn;
        public bool isOn
        {
            get { return m_IsOn; }
            set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
        }
        public void OnPointerClick(PointerEventData eventData) { if (interactable) isOn = !isOn; }
    }

    /// <summary>The content (sized by sizeDelta plus the view's size where its anchors stretch) moves inside this object's rect (or the viewport's): by the normalized positions and by drags.</summary>
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public RectTransform content;
        public RectTransform viewport;
        public bool horizontal = true;
        public bool vertical = true;

        private Vector2 range
        {
            get
            {
                var view = viewport != null ? viewport : (RectTransform)transform;
                return content.sizeDelta + Vector2.Scale(content.anchorMax - content.anchorMin, view.sizeDelta) - view.sizeDelta;
            }
        }

        public float horizontalNormalizedPosition
        {
            get { return range.x <= 0 ? 0 : -content.anchoredPosition.x / range.x; }
            set { content.anchoredPosition = new Vector2(-value * Mathf.Max(range.x, 0), content.anchoredPosition.y); }
        }
        public float verticalNormalizedPosition
        {
            get { return range.y <= 0 ? 0 : 1 - content.anchoredPosition.y / range.y; }
            set { content.anchoredPosition = new Vector2(content.anchoredPosition.x, (1 - value) * Mathf.Max(range.y, 0)); }
        }

        public void OnBeginDrag(PointerEventData eventData) { }
        public void OnDrag(PointerEventData eventData)
        {
            content.anchoredPosition += new Vector2(horizontal ? eventData.delta.x : 0, vertical ? eventData.delta.y : 0);
        }
        /// <summary>Brings the content back within its bounds, as the default elastic movement does.</summary>
        public void OnEndDrag(PointerEventData eventData)
        {
            // The content jumps back at once here, whereas Unity's elastic movement eases it back
            // over later frames.
            if (horizontal) horizontalNormalizedPosition = Mathf.Clamp01(horizontalNormalizedPosition);
            if (vertical) verticalNormalizedPosition = Mathf.Clamp01(verticalNormalizedPosition);
        }
    }

    public abstract class LayoutGroup : UIBehaviour
    {
        protected List<RectTransform> rectChildren = new List<RectTransform>();
        public RectTransform rectTransform { get { return transform as RectTransform; } }

        public virtual void CalculateLayoutInputHorizontal()
        {
            rectChildren = Enumerable.Range(0, transform.childCount).Select(i => transform.GetChild(i))
                .Where(t => t.gameObject.activeSelf).OfType<RectTransform>().ToList();
        }
        public abstract void CalculateLayoutInputVertical();
        public abstract void SetLayoutHorizontal();
        public abstract void SetLayoutVertical();
    }

    /// <summary>Children stand one after another along the layout's axis, spacing apart, centred; the group takes their total size.</summary>
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing;

        private float total(int axis, bool isVertical)
        {
            if ((axis == 1) != isVertical) return rectChildren.Select(c => size(c, axis)).DefaultIfEmpty(0).Max();
            return rectChildren.Sum(c => size(c, axis)) + spacing * Math.Max(rectChildren.Count - 1, 0);
        }

        private static float size(RectTransform t, int axis) { return axis == 0 ? t.sizeDelta.x : t.sizeDelta.y; }

        protected void CalcAlongAxis(int axis, bool isVertical)
        {
            var s = rectTransform.sizeDelta;
            // Unlike Unity's layout groups, which leave their own rect alone, this writes the
            // children's total into the group's sizeDelta. Padding and child alignment are not
            // applied here.
            rectTransform.sizeDelta = axis == 0 ? new Vector2(total(0, isVertical), s.y) : new Vector2(s.x, total(1, isVertical));
        }

        protected void SetChildrenAlongAxis(int axis, bool isVertical)
        {
            float length = total(axis, isVertical), pos = 0;
            bool along = (axis == 1) == isVertical;
            foreach (var child in rectChildren)
            {
                float size = HorizontalOrVerticalLayoutGroup.size(child, axis);
                float at = !along ? 0 : axis == 0 ? -length / 2 + pos + size / 2 : length / 2 - pos - size / 2;
                pos += size + spacing;
                var p = child.anchoredPosition;
                child.anchoredPosition = axis == 0 ? new Vector2(at, p.y) : new Vector2(p.x, at);
            }
        }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        public override void CalculateLayoutInputHorizontal() { base.CalculateLayoutInputHorizontal(); CalcAlongAxis(0, false); }
        public override void CalculateLayoutInputVertical() { CalcAlongAxis(1, false); }
        public override void SetLayoutHorizontal() { SetChildrenAlongAxis(0, false); }
        public override void SetLayoutVertical() { SetChildrenAlongAxis(1, false); }
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        public override void CalculateLayoutInputHorizontal() { base.CalculateLayoutInputHorizontal(); CalcAlongAxis(0, true); }
        public override void CalculateLayoutInputVertical() { CalcAlongAxis(1, true); }
        public override void SetLayoutHorizontal() { SetChildrenAlongAxis(0, true); }
        public override void SetLayoutVertical() { SetChildrenAlongAxis(1, true); }
    }
}
