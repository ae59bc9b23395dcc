using UnityEngine;

/// <summary>
/// The game's sound switch.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public void soundon()
    {
        AudioListener.volume = 1;
    }
}
