// Stand-in for the Unity engine (not Unity): the UI components src/ uses, holding their values.
// A ScrollRect drag moves its content by the pointer's delta; the end of the drag returns it.
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Start()
        {
        }
    }

    public class PointerEventData
    {
        public Vector2 delta;
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public class Image : UIBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Text : UIBehaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Scrollbar : UIBehaviour
    {
        public float value;
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;

        public virtual void OnDrag(PointerEventData eventData)
        {
            SetContentAnchoredPosition(content.anchoredPosition + eventData.delta);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            SetContentAnchoredPosition(Vector2.zero);
        }

        protected virtual void SetContentAnchoredPosition(Vector2 position)
        {
            content.anchoredPosition = position;
        }
    }
}

namespace Cinemachine
{
    using UnityEngine;

    public class CinemachineImpulseSource : MonoBehaviour
    {
        // Host side: how many impulses were generated, here and in all.
        [System.NonSerialized]
        public int impulses;
        public static int total;

        public void GenerateImpulse()
        {
            impulses++;
            total++;
        }
    }
}
