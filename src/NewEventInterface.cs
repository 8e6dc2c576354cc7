/*
 * NewEventInterface keeps one list of listeners on each object, and the static AddOnEvent calls
 * add the component the first time and then append to it. Unity's event system calls the pointer
 * handlers, and each handler fires the listeners whose event name matches, in the order they were
 * added. Down and up set a pressed flag, and Update fires onPress every frame while that flag
 * holds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Hands an object's pointer events to the callbacks registered with AddOnEvent: a tap by default,
/// or "onDown", "onUp", "onPress" (every frame while held), "onDrag" and "onEndDrag".
/// </summary>
public class NewEventInterface : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IDragHandler, IEndDragHandler
{
    public delegate void EventCallback(Transform go);
    public delegate void EventArgsCallback(Transform go, params object[] args);

    /// <summary>
    /// Each listener has only one of its two callbacks set; when argsCallback is set, it is called
    /// with the stored args.
    /// </summary>
    class Listener
    {
        public string eventName;
        public EventCallback callback;
        public EventArgsCallback argsCallback;
        public object[] args;
    }

    private List<Listener> listeners = new List<Listener>();
    private bool isPressed;

    /// <summary>
    /// Registering the same callback twice adds two listeners, and a tap then calls it twice.
    /// </summary>
    static void add(Transform tr, Listener listener)
    {
        NewEventInterface ev = tr.GetComponent<NewEventInterface>();
        if (ev == null)
            ev = tr.gameObject.AddComponent<NewEventInterface>();
        ev.listeners.Add(listener);
    }

    public static void AddOnEvent(Transform tr, EventCallback cb)
    {
        add(tr, new Listener { eventName = "onClick", callback = cb });
    }

    public static void AddOnEvent(Transform tr, EventCallback cb, string eventName)
    {
        add(tr, new Listener { eventName = eventName, callback = cb });
    }

    public static void AddOnEvent(Transform tr, EventArgsCallback cb, params object[] args)
    {
        add(tr, new Listener { eventName = "onClick", argsCallback = cb, args = args });
    }

    public static void AddOnEvent(Transform tr, EventArgsCallback cb, string eventName, params object[] args)
    {
        add(tr, new Listener { eventName = eventName, argsCallback = cb, args = args });
    }

    void fire(string eventName)
    {
        // The loop runs over a copy of the list, so a callback that adds listeners does not break
        // the enumeration.
        foreach (Listener listener in listeners.ToArray())
        {
            // Stops when a callback has destroyed or disabled this component; the listeners after
            // it are not called.
            if (this == null || !enabled)
                return;
            if (listener.eventName != eventName)
                continue;
            if (listener.argsCallback != null)
                listener.argsCallback(transform, listener.args);
            else
                listener.callback(transform);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        fire("onClick");
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isPressed = true;
        fire("onDown");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isPressed = false;
        fire("onUp");
    }

    public void OnDrag(PointerEventData eventData)
    {
        fire("onDrag");
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        fire("onEndDrag");
    }

    void Update()
    {
        // Update runs only while the component is enabled, so a disabled component sends no
        // onPress.
        if (isPressed)
            fire("onPress");
    }
}
