/*
 * Returning false for every point makes UI raycasts ignore this object.
 */
using UnityEngine;

public class GraphicIgnoreRaycast : MonoBehaviour ,ICanvasRaycastFilter
{
  public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
  {
    return false;
  }
}
