/// <summary>
/// Global tuning values for scale, speed, minimap and modes, 1 for the scales and 0 for the rest by
/// default.
/// </summary>
public static class ECGameGlobal
{
    public static float unityRealScale = 1.0f;
    public static float speedScale = 1.0f;
    public static float missileSpeedScale = 1.0f;
    public static float minimapScale = 1.0f;
    public static float rotCenter2Rot = 0.0f;
    public static int bomberMode = 0;
    public static int torpedobomberMode = 0;
}
