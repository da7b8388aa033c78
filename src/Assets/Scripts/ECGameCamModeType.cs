public enum ECGameCamModeType
{
    Fortress = (int)CameraModeType.CAMERAMODE_NUM,
}
