// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events): images, texts and buttons whose
// onClick the host invokes for a tap. Nothing is drawn. Not the real engine.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    // Every UI element carries a CanvasRenderer, added with it.
    public class UIBehaviour : MonoBehaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class Image : UnityEngine.EventSystems.UIBehaviour
    {
        public Sprite sprite;
    }

    public class Text : UnityEngine.EventSystems.UIBehaviour
    {
        public string text = "";
    }

    public class Button : UnityEngine.EventSystems.UIBehaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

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
