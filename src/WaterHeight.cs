/*
 * Sums four waves at a world point (x, z) and Time.timeSinceLevelLoad into a displacement whose y
 * is the height. Wave i takes component i of amplitude, frequency, steepness and speed, and its
 * direction from one xy or zw pair of directionAB and directionCD.
 */
using UnityEngine;

// The water shader's four Gerstner waves (GerstnerOffset4), evaluated on the CPU
public static class WaterHeight
{
    public static Vector4 amplitude = new Vector4(0.3f, 0.35f, 0.25f, 0.25f);
    public static Vector4 frequency = new Vector4(1.3f, 1.35f, 1.25f, 1.25f);
    public static Vector4 steepness = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
    public static Vector4 speed = new Vector4(1.2f, 1.375f, 1.1f, 1.5f);
    public static Vector4 directionAB = new Vector4(0.3f, 0.85f, 0.85f, 0.25f);
    public static Vector4 directionCD = new Vector4(0.1f, 0.9f, 0.5f, 0.5f);

    public static Vector3 GetGerstnerOffset(float x, float z)
    {
        // The directions are (0.3, 0.85), (0.85, 0.25), (0.1, 0.9) and (0.5, 0.5), and they are
        // used as given, not normalized.
        float[] dirX = { directionAB.x, directionAB.z, directionCD.x, directionCD.z };
        float[] dirZ = { directionAB.y, directionAB.w, directionCD.y, directionCD.w };
        float[] amp = { amplitude.x, amplitude.y, amplitude.z, amplitude.w };
        float[] freq = { frequency.x, frequency.y, frequency.z, frequency.w };
        float[] steep = { steepness.x, steepness.y, steepness.z, steepness.w };
        float[] spd = { speed.x, speed.y, speed.z, speed.w };

        Vector3 offset = Vector3.zero;
        float t = Time.timeSinceLevelLoad;
        for (int i = 0; i < 4; i++)
        {
            // At x = z = 0 and t = 0 every phase is 0, so y is 0, x is 0.09 + 0.2975 + 0.025 +
            // 0.125 = 0.5375 and z is 0.6925.
            float phase = freq[i] * (dirX[i] * x + dirZ[i] * z) + t * spd[i];
            float c = Mathf.Cos(phase);
            offset.x += c * steep[i] * amp[i] * dirX[i];
            offset.z += c * steep[i] * amp[i] * dirZ[i];
            offset.y += Mathf.Sin(phase) * amp[i];
        }
        return offset;
    }
}
