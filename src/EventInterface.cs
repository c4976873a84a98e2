using UnityEngine;

/// <summary>
/// Registers a click on target that sends method to receiver with the clicked GameObject.
/// </summary>
public class EventInterface
{
    public static void AddOnEvent(GameObject target, GameObject receiver, string method, string type = "onClick")
    {
        NewEventInterface.AddOnEvent(target.transform, tr => receiver.SendMessage(method, tr.gameObject), type);
    }
}
