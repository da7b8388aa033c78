/// <summary>
/// Adds a Fortress camera mode whose value equals CameraModeType.CAMERAMODE_NUM.
/// </summary>
public enum ECGameCamModeType
{
    Fortress = CameraModeType.CAMERAMODE_NUM,
}
