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
        transform.localPosition = new Vector3(centerOffset.x, transform.localPosition.y, centerOffset.y);
        if (gymCamera != null)
            gymCamera.fieldOfView = Mathf.Lerp(nearZoom, farZoom, defaultZoomMultiplier);
    }

    // Design mode would stop the touch panning of the camera, which this rig does not do.
    public void StartDesign()
    {
    }

    public void StopDesign()
    {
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
