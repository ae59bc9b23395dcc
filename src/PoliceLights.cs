using UnityEngine;

/// <summary>
/// The ambulance's siren lights. While activeLight is on, the red and blue lights flash in turn and
/// the siren plays; while off, both lights and the siren are off.
/// </summary>
public class PoliceLights : MonoBehaviour
{
    public bool activeLight = true;
    public GameObject redLight, blueLight;
    public AudioSource siren;
    float flash;

    void Update()
    {
        flash = (flash + Time.deltaTime) % .5f;
        redLight.SetActive(activeLight && flash < .25f);
        blueLight.SetActive(activeLight && flash >= .25f);
        siren.enabled = activeLight;
    }
}
