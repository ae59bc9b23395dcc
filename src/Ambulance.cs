using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's ambulance: each crash into traffic takes a tenth of its health, and a refill point
/// holds it while Image_Timer fills the tank.
/// </summary>
public class Ambulance : MonoBehaviour
{
    public Image HealthBar;
    Image_Timer fuel;

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "traffic")
        {
            HealthBar.fillAmount -= .1f;
            if (HealthBar.fillAmount == 0)
            {
                LevelManage.instnce.RewardedVideoDialogueShow("Health");
            }
        }
    }

    /// <summary>
    /// Image_Timer sits on the Canvas, which is inactive until the level starts, so it is looked up
    /// here rather than in Start.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Petrol")
        {
            GetComponent<Rigidbody>().isKinematic = true;
            fuel = FindObjectOfType<Image_Timer>();
            fuel.timebar = true;
            fuel.Refill_Collider_False(other.gameObject);
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Petrol")
        {
            fuel.Fuel_filler(gameObject);
        }
    }
}
