// Stand-in for Unity's UI components (UnityEngine.UI): text, images, buttons and scroll views
// hold their state; nothing is drawn.
using UnityEngine.Events;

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
        float _fillAmount = 1;

        public Sprite sprite;
        public float fillAmount { get => _fillAmount; set => _fillAmount = value < 0 ? 0 : value > 1 ? 1 : value; }
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class ScrollRect : Behaviour
    {
        public float horizontalNormalizedPosition;
    }
}
