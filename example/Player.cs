using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The person at the screen, as the event system passes on what they do: a click reaches a button
/// only when it is shown and takes raycasts; a drag reaches the enabled drag handlers of an object
/// whose CanvasGroup lets raycasts through. Input comes in a new frame, after its Start
/// calls; between events the frames run.
/// </summary>
public static class Player
{
    public static void Register()
    {
        Host.RegisterScene(1, MenuScene.Load);
        Host.RegisterScene(2, LoadingScene.Load);
        Host.RegisterScene(3, PlayScene.Load);
    }

    /// <summary>Clicks the button, running what its On Click list holds; false when the click does not reach it.</summary>
    public static bool Click(Component button, Action onClick)
    {
        Host.Step();
        var image = button.GetComponent<Image>();
        if (!button.gameObject.activeInHierarchy || (image != null && !image.raycastTarget)) return false;
        onClick();
        Host.Step();
        return true;
    }

    /// <summary>Drags from the object to the world point in a few moves, then drops; false when the drag does not reach it.</summary>
    public static bool Drag(GameObject from, Vector2 to, int moves = 5)
    {
        Host.Step();
        var group = from.GetComponent<CanvasGroup>();
        var handlers = from.GetComponents<MonoBehaviour>().Where(b => b.isActiveAndEnabled).ToList();
        if (!from.activeInHierarchy || (group != null && !group.blocksRaycasts) || !handlers.OfType<IBeginDragHandler>().Any()) return false;
        Vector2 start = from.transform.position;
        var data = new PointerEventData { position = start };
        handlers.OfType<IBeginDragHandler>().ToList().ForEach(h => h.OnBeginDrag(data));
        Host.Step();
        for (int i = 1; i <= moves; i++)
        {
            data.position = start + (to - start) * ((float)i / moves);
            handlers.OfType<IDragHandler>().ToList().ForEach(h => h.OnDrag(data));
            Host.Step();
        }
        handlers.OfType<IDragHandler>().ToList().ForEach(h => h.OnDrag(data));
        handlers.OfType<IEndDragHandler>().ToList().ForEach(h => h.OnEndDrag(data));
        Host.Step();
        return true;
    }

    /// <summary>Moves the pointer to a world point.</summary>
    public static void Point(Vector2 at)
    {
        Host.MousePosition = at;
        Host.Step();
    }
}
