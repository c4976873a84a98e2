using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Click listener that NewEventInterface adds for kind "onClick".
/// </summary>
public class EventListener : MonoBehaviour, IPointerClickHandler
{
    public event NewEventInterface.callBC onClick;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(transform);
        }
    }
}
