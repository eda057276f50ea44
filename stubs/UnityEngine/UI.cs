// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems and the RectTransform of
// UnityEngine.CoreModule): the fields the game's scripts read and write, and the point-in-rect
// mapping of RectTransformUtility. Nothing is laid out or drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100f, 100f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        /// <summary>The rectangle in local space, around the pivot.</summary>
        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }

        internal override void CopyPose(Transform src)
        {
            base.CopyPose(src);
            if (src is RectTransform r)
            {
                sizeDelta = r.sizeDelta;
                pivot = r.pivot;
            }
        }
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public static class RectTransformUtility
    {
        /// <summary>A screen point in the rectangle's local space, for an overlay canvas (screen space is world space).</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(screenPoint);
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
    }

    public class Scrollbar : MonoBehaviour
    {
        public float value;
    }

    public class Dropdown : MonoBehaviour
    {
        int current;
        public DropdownEvent onValueChanged = new DropdownEvent();

        /// <summary>Setting a different value raises onValueChanged with it, as the engine does.</summary>
        public int value
        {
            get { return current; }
            set
            {
                if (value == current) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }

        public class DropdownEvent
        {
            System.Action<int> listeners;

            public void AddListener(System.Action<int> call) { listeners += call; }

            public void Invoke(int index) { listeners?.Invoke(index); }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
    }

    public class StandaloneInputModule : MonoBehaviour
    {
        public bool forceModuleActive;
    }
}
