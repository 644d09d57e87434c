// Stand-in for the Unity engine: the UI, its events and TextMesh Pro.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (UnityAction call in listeners.ToList()) Engine.Safe(() => call()); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1);
        public bool raycastTarget = true;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;
        public Image image => GetComponent<Image>();
    }

    public class Slider : MonoBehaviour
    {
        /// <summary>
        /// Setting value here fires no onValueChanged event and is not kept between a minimum and
        /// maximum, unlike Unity's Slider.
        /// </summary>
        public float value = 1f;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position;
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    /// <summary>
    /// Tests the pointer against every active, enabled Graphic that is a raycast target, by its
    /// rect in screen pixels; the latest in hierarchy order is on top.
    /// </summary>
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();
        internal readonly List<GameObject> hovered = new List<GameObject>();

        public bool IsPointerOverGameObject() => Hits(Input.mousePosition).Count > 0;

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) =>
            raycastResults.AddRange(Hits(eventData.position).Select(g => new RaycastResult { gameObject = g.gameObject }));

        static List<Graphic> Hits(Vector2 p) => Engine.Objects().SelectMany(g => g.components.OfType<Graphic>())
            .Where(g => g.raycastTarget && g.isActiveAndEnabled && g.transform is RectTransform t && Contains(t, p)).Reverse().ToList();

        static bool Contains(RectTransform t, Vector2 p)
        {
            Rect r = t.rect;
            Vector3 o = t.position;
            // Rotation and scale of the rect are ignored: the test is an axis-aligned box around
            // the pivot's pixel position, where Unity's raycaster also handles rotated rects.
            return p.x >= o.x + r.x && p.x <= o.x + r.x + r.width && p.y >= o.y + r.y && p.y <= o.y + r.y + r.height;
        }

        // The hovered set is the top hit and its ancestors: those that left it hear first.
        internal void Hover()
        {
            Graphic top = Hits(Input.mousePosition).FirstOrDefault();
            var now = new List<GameObject>();
            for (Transform t = top == null ? null : top.transform; t != null; t = t.parent) now.Add(t.gameObject);
            var data = new PointerEventData(this) { position = Input.mousePosition };
            foreach (GameObject go in hovered.Where(g => !now.Contains(g) && g != null).ToList())
            {
                foreach (IPointerExitHandler h in go.components.OfType<IPointerExitHandler>().ToList()) Engine.Safe(() => h.OnPointerExit(data));
            }
            foreach (GameObject go in now.Where(g => !hovered.Contains(g)).ToList())
            {
                foreach (IPointerEnterHandler h in go.components.OfType<IPointerEnterHandler>().ToList()) Engine.Safe(() => h.OnPointerEnter(data));
            }
            hovered.Clear();
            hovered.AddRange(now);
        }
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TMP_Text : Graphic
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_Dropdown : MonoBehaviour
    {
        /// <summary>
        /// Setting value fires no onValueChanged event here, unlike TextMesh Pro's dropdown.
        /// </summary>
        public int value;
    }
}
