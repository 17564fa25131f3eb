using UnityEngine;

/// <summary>
/// A ship's gun; firing plays its shot sound while sound is on.
/// </summary>
public class Cannon : MonoBehaviour
{
    public AudioSource shotSound;

    public void Fire()
    {
        if (SoundScript._voiceOnOff == true)
        {
            shotSound.Play();
        }
    }
}
