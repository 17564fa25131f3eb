using UnityEngine;

/// <summary>
/// Makes the scene's hit, lose and win sounds reachable from anywhere.
/// </summary>
public class ButtonClickedSound : MonoBehaviour
{
    public static AudioSource shotSound;
    public static AudioSource loseSound;
    public static AudioSource winSound;

    public AudioSource shotSource;
    public AudioSource loseSource;
    public AudioSource winSource;

    void Awake()
    {
        shotSound = shotSource;
        loseSound = loseSource;
        winSound = winSource;
    }
}
