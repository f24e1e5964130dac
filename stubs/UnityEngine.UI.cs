// Stand-in for Unity's UI (UnityEngine.UI): images and buttons that keep their state; nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}
