// Stand-in for Unity's RectTransformUtility. The stand-in's canvases are screen-space overlays of
// scale 1: the root canvas's centre is the screen's centre and one unit is one pixel, so no camera
// takes part.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        /// <summary>The screen point in the rectangle's own space (relative to its centre).</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 centre = rect.position - rect.root.position;
            localPoint = new Vector2(screenPoint.x - Screen.width / 2f - centre.x, screenPoint.y - Screen.height / 2f - centre.y);
            return true;
        }
    }
}
