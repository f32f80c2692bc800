// Stand-in for Unity's UI (UnityEngine.UI): Canvas, CanvasGroup, Text, Image, Button and Dropdown keep
// what the scripts set; the host reads them to show the screen and invokes a Button's onClick.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Keeps what scripts set on canvases, groups, graphics, buttons and dropdowns; Invoke runs
    /// listeners from a copy, so one added mid-call waits for the next, and RenderMode lacks
    /// Unity's WorldSpace.
    /// </summary>
    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }

        public Camera worldCamera { get; set; }
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay,
        ScreenSpaceCamera
    }

    public class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1;

        public bool interactable { get; set; } = true;

        public bool blocksRaycasts { get; set; } = true;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction a in listeners.ToArray()) a();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;

        public bool raycastTarget { get; set; } = true;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }

        public bool preserveAspect { get; set; }
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Dropdown : Behaviour
    {
        public class OptionData
        {
            public string text { get; set; }
        }

        public List<OptionData> options { get; } = new List<OptionData>();

        public Text captionText { get; set; }
    }
}
