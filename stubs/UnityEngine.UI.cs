// Stand-in for Unity's UI types (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events) and the
// SceneManagement namespace: plain data holders, nothing is drawn.
using System;
using StandIn;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";

        internal override void CopyState(Component source, Func<object, object> remap)
        {
            base.CopyState(source, remap);
            text = ((Text)source).text;
        }
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public bool raycastTarget { get; set; } = true;

        public void SetNativeSize()
        {
        }

        internal override void CopyState(Component source, Func<object, object> remap)
        {
            base.CopyState(source, remap);
            Image i = (Image)source;
            sprite = i.sprite;
            raycastTarget = i.raycastTarget;
        }
    }

    public class Button : Behaviour
    {
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static EventSystem current { get; } = new EventSystem();

        public bool IsPointerOverGameObject() => Driver.PointerOverUI;
        public bool IsPointerOverGameObject(int pointerId) => Driver.PointerOverUI;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.SceneManagement
{
    // Only named in a using directive; a namespace needs one type to be seen from another assembly.
    internal static class ScenePlaceholder
    {
    }
}
