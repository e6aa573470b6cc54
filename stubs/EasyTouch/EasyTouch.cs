// Stand-in for EasyTouch (HedgehogTeam.EasyTouch; the game's files also use EasyTouch and Gesture without that using,
// so they are global here): the touch events, fed by the text touch device (`tap NAME` through EngineHost's
// TouchDown/TouchUp, `drag NAME DX DY` through its Dragged), each with a Gesture whose picked object is the GameObject
// under the finger and, for a drag, the finger's move since the last frame.
using System;
using UnityEngine;

public static class EasyTouch
{
    static Action<Gesture> touchDown, touchUp, drag;

    public static event Action<Gesture> On_TouchDown { add { touchDown += value; Hook(); } remove { touchDown -= value; Hook(); } }
    public static event Action<Gesture> On_TouchUp { add { touchUp += value; Hook(); } remove { touchUp -= value; Hook(); } }
    public static event Action<Gesture> On_Drag { add { drag += value; Hook(); } remove { drag -= value; Hook(); } }

    // The picked object is given with each touch, not refreshed by EasyTouch each frame.
    public static bool GetAutoUpdatePickedObject() { return false; }

    // Listens to the touch device while any handler is set (EngineHost.Reset clears its listeners, so this is redone
    // on each add); with none, taps go back to the objects' mouse messages.
    static void Hook()
    {
        EngineHost.TouchDown -= Down;
        EngineHost.TouchUp -= Up;
        EngineHost.Dragged -= Dragged;
        if (touchDown == null && touchUp == null && drag == null) return;
        EngineHost.TouchDown += Down;
        EngineHost.TouchUp += Up;
        EngineHost.Dragged += Dragged;
    }

    static void Down(GameObject picked) { Raise(touchDown, picked); }
    static void Up(GameObject picked) { Raise(touchUp, picked); }
    static void Dragged(GameObject picked, Vector2 move) { Raise(drag, picked, move); }

    // An exception in a handler is reported, as Unity logs it, and ends this touch's event.
    static void Raise(Action<Gesture> handlers, GameObject picked, Vector2 move = default(Vector2))
    {
        if (handlers == null) return;
        try { handlers(new Gesture { pickedObject = picked, deltaPosition = move }); }
        catch (Exception e) { EngineHost.ReportException(e, null); }
    }
}

public class Gesture
{
    public GameObject pickedObject;
    public Vector2 deltaPosition;

    public GameObject GetCurrentPickedObject() { return pickedObject; }

    // Angle of the movement in degrees, counter-clockwise from the right.
    public float GetSwipeOrDragAngle() { return Mathf.Atan2(deltaPosition.y, deltaPosition.x) * Mathf.Rad2Deg; }
}

namespace HedgehogTeam.EasyTouch
{
    internal static class NamespaceMarker { }
}
