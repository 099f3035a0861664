using UnityEngine;

// The gym scene's camera rig: the gym camera, the world-UI camera and the gym light.
public class GymCameraManager : MonoBehaviour
{
    [SerializeField]
    private Camera gymCamera;

    public Camera worldUIcam;

    [SerializeField]
    private Light gymLight;

    public bool isMoving;

    private Vector2 cameraCenterOffset;
    private Vector2 panAreaSize;
    private float farZoomValue;
    private float nearZoomValue;
    private float zoomMultiplier;
    private bool isDesigning;
    private Vector3 pressPosition;

    public Camera Camera
    {
        get { return gymCamera; }
    }

    public Light GymLight
    {
        get { return gymLight; }
    }

    public void ReceiveGymCoords(Vector2 centerOffset, Vector2 panArea, float farZoom, float nearZoom, float defaultZoomMultiplier)
    {
        cameraCenterOffset = centerOffset;
        panAreaSize = panArea;
        farZoomValue = farZoom;
        nearZoomValue = nearZoom;
        zoomMultiplier = defaultZoomMultiplier;
        transform.localPosition = new Vector3(cameraCenterOffset.x, transform.localPosition.y, cameraCenterOffset.y);
        if (gymCamera != null)
            gymCamera.fieldOfView = Mathf.Lerp(nearZoomValue, farZoomValue, zoomMultiplier);
    }

    public void StartDesign()
    {
        isDesigning = true;
    }

    public void StopDesign()
    {
        isDesigning = false;
    }

    // Returns how far the pointer moved since it was pressed.
    public Vector2 OnPressed(bool pressed)
    {
        if (pressed)
        {
            pressPosition = Input.mousePosition;
            return Vector2.zero;
        }
        isMoving = false;
        Vector3 delta = Input.mousePosition - pressPosition;
        return new Vector2(Mathf.Abs(delta.x), Mathf.Abs(delta.y));
    }
}
