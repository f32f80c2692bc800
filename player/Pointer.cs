using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>The EventSystem's part for `drag x y`: a finger down on the visible draggable UI object, moved
/// in a few frames to the screen point (x, y) (pixels, origin bottom left), then lifted.</summary>
public static class Pointer
{
    public static void Drag(string rest)
    {
        string[] p = rest.Split(' ');
        Vector2 to = new Vector2(float.Parse(p[0]), float.Parse(p[1]));
        MonoBehaviour target = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()
            .FirstOrDefault(b => b is IDragHandler && Program.Visible(b.gameObject));
        if (target == null)
        {
            Console.WriteLine("> nothing to drag");
            return;
        }
        GameObject go = target.gameObject;
        Vector3 centre = go.transform.position - go.transform.root.position;
        Vector2 from = new Vector2(Screen.width / 2f + centre.x, Screen.height / 2f + centre.y);
        foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(At(from));
        for (int i = 1; i <= 4; i++)
        {
            Engine.Step();
            foreach (IDragHandler h in go.GetComponents<IDragHandler>()) h.OnDrag(At(from + (to - from) * (i / 4f)));
        }
        Engine.Step();
        foreach (IPointerUpHandler h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(At(to));
        foreach (IEndDragHandler h in go.GetComponents<IEndDragHandler>()) h.OnEndDrag(At(to));
    }

    private static PointerEventData At(Vector2 position)
    {
        return new PointerEventData { position = position };
    }
}
