public delegate void ECGFXEventHandler(FxOne sender, bool isDestroy);

/// <summary>
/// Passed to ECGFXPlayOrStopEventHandler. PLAY is zero, which makes it the default.
/// </summary>
public enum FXEVENT_ENUM
{
    PLAY    =    0,  //special effect started
    STOP    =    1,  //special effect stopped
}

public delegate void ECGFXPlayOrStopEventHandler(FxOne sender, FXEVENT_ENUM fxevent);
