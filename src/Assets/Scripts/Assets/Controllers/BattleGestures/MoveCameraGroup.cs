/// <summary>
/// Fight positions for camera moves; Standing is zero, the default value.
/// </summary>
public enum MoveCameraGroup
{
    Standing,
    Clinch,
    Ground,
}
