/*
 * Drains a fuel gauge a little each frame until it reaches zero, then pauses play through
 * LevelManage and stops draining. Fuel_filler tops the gauge up per call. When the gauge is full,
 * it hides the object stored by Refill_Collider_False, lets the car's Rigidbody move again, and
 * restarts draining, so the collider has to be recorded before filling completes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Image_Timer : MonoBehaviour
{

    public Image Time_Image, Fuel_Filler;
    public Animation TimeAnim, FuelAnim;
    LevelManage lm;
    public bool timebar;
    public static bool obj = false;
    GameObject colli;

    void Start()
    {
        lm = FindObjectOfType<LevelManage>();
        Time_Image = Time_Image.GetComponent<Image>();
        Fuel_Filler = Fuel_Filler.GetComponent<Image>();
        timebar = false;
        obj = false;

    }

    void Update()
    {
        if (timebar == false)
        {
            Fuel_empty();
        }
    }

    public void Refill_Collider_False(GameObject col)
    {
        colli = col.gameObject;
    }

    public void Fuel_filler(GameObject Car)
    {

        Fuel_Filler.fillAmount += .001f;
        if (Fuel_Filler.fillAmount == 1)
        {
            colli.gameObject.SetActive(false);
            Car.gameObject.GetComponent<Rigidbody>().isKinematic = false;
            timebar = false;
        }

    }

    public void Fuel_empty()
    {
        // The drain is per frame, not per second, so a full gauge lasts 5000 frames.
        Fuel_Filler.fillAmount -= .0002f;
        if (Fuel_Filler.fillAmount == 0)
        {
            lm.RewardedVideoDialogueShow("Petrol");
            timebar = true;
        }
    }
}
