using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace LorvaTor
{
    /// <summary>
    /// A button that also tells when it is pressed down and released.
    /// </summary>
    public class ExtendedButton : Button, IPointerDownHandler, IPointerUpHandler
    {
        public UnityEvent onDown = new UnityEvent();
        public UnityEvent onUp = new UnityEvent();

        public void OnPointerDown(PointerEventData i_EventData)
        {
            onDown.Invoke();
        }

        public void OnPointerUp(PointerEventData i_EventData)
        {
            onUp.Invoke();
        }
    }
}
