// Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems): plain state.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class ScrollRect : Behaviour
    {
        public bool horizontal = true;
    }
}

namespace UnityEngine.EventSystems
{
    // The host sets the clicked button here before it calls the button's handler.
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();
        public GameObject currentSelectedGameObject;
    }
}
