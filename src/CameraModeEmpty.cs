/// <summary>
/// A camera mode whose constructor only sets its mode to CameraModeType.EMPTY.
/// </summary>
internal class CameraModeEmpty : CameraMode
    {
        public CameraModeEmpty()
        {
            mode = CameraModeType.EMPTY;
        }
    }
