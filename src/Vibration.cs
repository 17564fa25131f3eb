using UnityEngine;

public static class Vibration
{
    /// <summary>
    /// Starts as on, like SoundScript._voiceOnOff; only changeValueVibro flips it.
    /// </summary>
    public static bool _vibroOnOff = true;

    public static void changeValueVibro()
    {
        _vibroOnOff = !_vibroOnOff;
    }

    /// <summary>
    /// The device vibrates for its own fixed time; the length asked for is not passed on.
    /// </summary>
    public static void Vibrate(long milliseconds)
    {
        Handheld.Vibrate();
    }
}
