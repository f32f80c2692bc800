/*
 * Places the camera on the line from closestPos to farthestPos according to level width.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    [Header(" Camera Settings ")]
    public Vector3 closestPos;
    public Vector3 farthestPos;
    [Header(" Distance Settings ")]
    private int steps = 15;
    private Vector3 dir;

    void Start()
    {
        dir = (farthestPos - closestPos) / steps;
    }

    public void ConfigureCamera(int width)
    {
        // Width 1 gives closestPos and width 16 gives farthestPos, fifteen steps apart.
        transform.position = closestPos + dir * (width - 1);
    }
}
