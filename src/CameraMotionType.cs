/// <summary>
/// Names two camera motion modes, AxleLerpMode and AxleSingleLerpMode.
/// </summary>
public enum CameraMotionType
{
    AxleLerpMode,
    AxleSingleLerpMode
}
