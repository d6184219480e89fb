/*
 * On screens narrower than 3:2 it scales the main camera's orthographic size toward 360 and shows
 * the mask, then limits rotation to the two landscape orientations.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraInitializer : MonoBehaviour
{
    private const float IPadOrthographicSize = 360f;

    [SerializeField] GameObject maskObject;

    private void Awake()
    {
        if (ScreenManager.NeedMask())
        {
            var camera = Camera.main;
            // ratio is 0 at 4:3 and 1 at 3:2, so a 4:3 screen gets size 360 and screens nearer 3:2
            // keep more of the camera's own size.
            var ratio = Mathf.InverseLerp(ScreenManager.IPadAspectRatio, ScreenManager.StandardAspectRatio, ScreenManager.GetAspectRatio());
            camera.orthographicSize = Mathf.Lerp(IPadOrthographicSize, camera.orthographicSize, ratio);        
        }
        maskObject.SetActive(ScreenManager.NeedMask());
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.orientation = ScreenOrientation.AutoRotation;
    }
}
