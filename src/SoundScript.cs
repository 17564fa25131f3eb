/*
 * Global sound flag, on by default, flipped by changeValueSound.
 */
using UnityEngine;

public static class SoundScript
{
    public static bool _voiceOnOff = true;
    public static void changeValueSound()
    {
        _voiceOnOff = !_voiceOnOff;
    }
}
