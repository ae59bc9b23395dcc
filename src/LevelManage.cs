/*
 * Runs one gameplay scene for a rescue game whose level number, 1 to 10, is read from PlayerPrefs
 * "LevelNo" in Awake. Awake also retextures the meshes under gamObject from "Color". It then
 * starts that level's cutscene as a chain of Invoke timers. Each chain ends in a CamChange step
 * that hands control to the player. The remaining public methods are UI handlers: pause and
 * resume, the objective panel, scene loads with WLSDKManager ad calls, level completion, and
 * rewarded-video revives. Most of these freeze or restore Time.timeScale and enable or disable the
 * active level's Timer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManage : MonoBehaviour
{
    /// <summary>
    /// Toggle state for AmbSoundOn: 0 means the next call switches the lights off. Next declares a
    /// local with the same name, which hides this field.
    /// </summary>
    private int value;

    public Image HealthReviveBar, TimerReviveHealthBar;
    public GameObject Canvas, RewardedTimerVideoDialogue, RewardedHealthVideoDialogue, NoVideoAvailableDialogue;
    /// <summary>
    /// Indexed by level number minus one: Awake activates the entry for the current level and that
    /// level's CamChange deactivates it.
    /// </summary>
    public GameObject[] CompleteCutScene_On_Off;


    // cutScene Reference
    public GameObject L1_cutscene_Cam, L1_Crash;
    public GameObject[] cutscene_Fire;
    public GameObject L2_cutscene_Cam, L2_Crash;
    public GameObject[] L2_cutscene_Fire;
    public GameObject L2_accidentView;
    public GameObject L3_cutscene_Cam, L3_PoliceBreakCar, policeCar_cutscene;
    public GameObject[] L3_cutscene_Fire;
    public GameObject L4_cutscene_Cam, L4_acidentCrash;
    public GameObject[] L4_cutscene_Fire;
    public GameObject L5_cutscene_Cam, L5_Bus;
    public GameObject L6_cutscene_Cam;
    public GameObject L7_cutscene_Cam, L7_PlaneCam;
    public GameObject[] L7_cutscene_Fire;
    public GameObject L8_cutscene_Cam;
    public GameObject L9_cutscene_Cam;
    public GameObject L10_cutscene_Cam, L10_AccidentCrash;

    // ObjectiveText
    public GameObject AmbulanceSoundon;
    public Text messageText, message2Text;
    public GameObject ObjectiveShow, ObjectiveHide_Btn, Steacher;

    // level no.
    public GameObject[] Levels, Level_Start_Point;
    public GameObject Ambulance, UI_Hide;
    public GameObject fadeout, LevelCompleteDialouge, Rcccam, Pause_Dialouge_Box, Rate_us_Dialouge;
    public AudioClip Buttonsound, planesound, CrashPlaneSound;
    public GameObject LoadingImg, Level_Field;

    SoundManager sm;

    /// <summary>
    /// Level number from PlayerPrefs, read once in Awake; it picks the cutscene, the revive timer
    /// values and the unlock written on completion.
    /// </summary>
    int uservalue;

    public GameObject gamObject;

    MeshRenderer[] meshes;

    public Texture[] textures;

    GameObject Car;
    GameObject ActiveLevel;
    Timer tc;
    Ambulance vc;
    /// <summary>
    /// Set in Awake, so it points at whichever LevelManage woke last.
    /// </summary>
    public static LevelManage instnce;

    public GameObject baoxiang;

    void L1_Cut_scene_crashSound()
    {
        // Enabling the cutscene camera's AudioSource is what starts the crash sound here, 3 s
        // after Awake.
        L1_cutscene_Cam.GetComponent<AudioSource>().enabled = true;
    }

    void L1_cutscene_Fire_Delay()
    {
        // Level 1 runs at 4.5 s after Awake: fires and crash appear, the fade starts, and the
        // handoff follows at 8.5 s.
        cutscene_Fire[0].SetActive(true);
        cutscene_Fire[1].SetActive(true);
        L1_Crash.SetActive(true);
        Invoke("L1_CutScene_CamChange", 4f);
        fadeout.SetActive(true);
        fadeout.GetComponent<Animation>().Play("Fadeout");
    }

    /// <summary>
    /// Handoff pattern shared by all levels: cutscene camera off, RCC camera and Canvas on,
    /// objective text set, ambulance moved to the level's spawn, the level activated and its
    /// cutscene props hidden.
    /// </summary>
    void L1_CutScene_CamChange()
    {
        L1_cutscene_Cam.SetActive(false);
        Rcccam.SetActive(true);
        Canvas.SetActive(true);
        ObjectiveHide_Btn.SetActive(true);
        messageText.text = "一辆红色轿车被一辆轿车撞了，去救人们吧。";
        message2Text.text = "一辆红色轿车被一辆轿车撞了，去救人们吧。";
        // Position and rotation are both copied so the ambulance starts in the spawn point's exact
        // pose.
        Ambulance.transform.position = Level_Start_Point[0].transform.position;
        Ambulance.transform.rotation = Level_Start_Point[0].transform.rotation;
        // The RCC camera now follows the ambulance instead of whatever it targeted before.
        Rcccam.GetComponent<RCC_Camera>().playerCar = Ambulance.transform;
        Levels[0].SetActive(true);
        CompleteCutScene_On_Off[0].SetActive(false);
        fadeout.SetActive(false);
    }

    // lvl-2
    void L2_Cut_scene_crashSound()
    {
        L2_cutscene_Cam.GetComponent<AudioSource>().enabled = true;
    }

    void L2_cutscene_Fire_Delay()
    {
        // Level 2 runs at 4.5 s with a 2 s handoff delay, so play starts at 6.5 s; no fade is
        // started here, but CamChange still deactivates fadeout.
        L2_cutscene_Fire[0].SetActive(true);
        L2_cutscene_Fire[1].SetActive(true);
        L2_Crash.SetActive(true);
        Invoke("L2_CutScene_CamChange", 2f);
    }

    void L2_CutScene_CamChange()
    {
        L2_cutscene_Cam.SetActive(false);
        Rcccam.SetActive(true);
        Canvas.SetActive(true);
        messageText.text = "一辆红色汽车在第五大街被掀翻了，据报道有人员受伤。";
        message2Text.text = "一辆红色汽车在第五大街被掀翻了，据报道有人员受伤。";
        Ambulance.transform.position = Level_Start_Point[1].transform.position;
        Ambulance.transform.rotation = Level_Start_Point[1].transform.rotation;
        Rcccam.GetComponent<RCC_Camera>().playerCar = Ambulance.transform;
        Levels[1].SetActive(true);
        ObjectiveHide_Btn.SetActive(true);
        CompleteCutScene_On_Off[1].SetActive(false);
        fadeout.SetActive(false);
    }

    // lvl-3
    void L3_Cut_scene_crashSound()
    {
        L3_cutscene_Cam.GetComponent<AudioSource>().enabled = true;
    }

    void L3_cutscene_Fire_Delay()
    {
        // Swaps the intact police car enabled in Awake for the wrecked one at 5 s; the handoff
        // comes at 9 s and removes the wreck again.
        policeCar_cutscene.SetActive(false);
        L3_PoliceBreakCar.SetActive(true);
        L3_cutscene_Fire[0].SetActive(true);
        L3_cutscene_Fire[1].SetActive(true);
        Invoke("L3_CutScene_CamChange", 4f);
        fadeout.SetActive(true);
        fadeout.GetComponent<Animation>().Play("Fadeout");
    }


    void L3_CutScene_CamChange()
    {
        L3_cutscene_Cam.SetActive(false);
        Rcccam.SetActive(true);
        Canvas.SetActive(true);
        ObjectiveHide_Btn.SetActive(true);
        messageText.text = "一辆警车被这棵树撞了，去救那个警官吧。";
        message2Text.text = "一辆警车被这棵树撞了，去救那个警官吧。";
        Ambulance.transform.position = Level_Start_Point[2].transform.position;
        Ambulance.transform.rotation = Level_Start_Point[2].transform.rotation;
        Rcccam.GetComponent<RCC_Camera>().playerCar = Ambulance.transform;
        Levels[2].SetActive(true);
        CompleteCutScene_On_Off[2].SetActive(false);
        L3_PoliceBreakCar.SetActive(false);
        fadeout.SetActive(false);
    }

    // lvl-4
    void L4_Cut_scene_crashSound()
    {
        L4_cutscene_Cam.GetComponent<AudioSource>().enabled = true;
    }

    void L4_cutscene_Fire_Delay()
    {
        // Level 4 runs at 3.5 s after a 2 s crash sound; the handoff is at 7.5 s.
        L4_cutscene_Fire[0].SetActive(true);
        L4_cutscene_Fire[1].SetActive(true);
        L4_cutscene_Fire[2].SetActive(true);
        Invoke("L4_CutScene_CamChange", 4f);
        L4_acidentCrash.SetActive(true);
    }

    void L4_CutScene_CamChange()
    {
        L4_cutscene_Cam.SetActive(false);
        Rcccam.SetActive(true);
        Canvas.SetActive(true);
        ObjectiveHide_Btn.SetActive(true);
        messageText.text = "一辆黄色出租车在市区被一辆轿车撞了，据报道有人员受伤。";
        message2Text.text = "一辆黄色出租车在市区被一辆轿车撞了，据报道有人员受伤。";
        Ambulance.transform.position = Level_Start_Point[3].transform.position;
        Ambulance.transform.rotation = Level_Start_Point[3].transform.rotation;
        Rcccam.GetComponent<RCC_Camera>().playerCar = Ambulance.transform;
        Levels[3].SetActive(true);
        CompleteCutScene_On_Off[3].SetActive(false);
        fadeout.SetActive(false);
    }

    // lvl-5
    void L5_cutscene_Fire_Delay()
    {
        // Level 5 has no crash-sound step: the fade begins at 9 s and the handoff follows at 13 s.
        fadeout.SetActive(true);
        fadeout.GetComponent<Animation>().Play("Fadeout");
        Invoke("L5_CutScene_CamChange", 4f);
    }

    void L5_CutScene_CamChange()
    {
        L5_cutscene_Cam.SetActive(false);
        Rcccam.SetActive(true);
        Canvas.SetActive(true);
        ObjectiveHide_Btn.SetActive(true);
        messageText.text = "客车在越野车上翻转，去救乘客吧。";
        message2Text.text = "客车在越野车上翻转，去救乘客吧。";
        Ambulance.transform.position = Level_Start_Point[4].transform.position;
        Ambulance.transform.rotation = Level_Start_Point[4].transform.rotation;
        Rcccam.GetComponent<RCC_Camera>().playerCar = Ambulance.transform;
        Levels[4].SetActive(true);
        // The bus shown during the cutscene since Awake is hidden once play begins.
        L5_Bus.SetActive(false);
        CompleteCutScene_On_Off[4].SetActive(false);
        fadeout.SetActive(false);
    }

    void L6_Cut_scene_crashSound()
    {
        L6_cutscene_Cam.GetComponent<AudioSource>().enabled = true;
    }

    void L6_cutscene_Fire_Delay()
    {
        // Level 6 schedules both its sound and this step at 5 s, so they fire together; the
        // handoff is at 9 s.
        Invoke("L6_CutScene_CamChange", 4f);
        fadeout.SetActive(true);
        fadeout.GetComponent<Animation>().Play("Fadeout");
    }

    void L6_CutScene_CamChange()
    {
        L6_cutscene_Cam.SetActive(false);
        Rcccam.SetActive(true);
        Canvas.SetActive(true);
        ObjectiveHide_Btn.SetActive(true);
        messageText.text = "多辆车在越野车上翻车，去拯救这些人吧。";
        message2Text.text = "多辆车在越野车上翻车，去拯救这些人吧。";
        // Steacher is shown only in the handoffs for levels 6, 8 and 10.
        Steacher.SetActive(true);
        Ambulance.transform.position = Level_Start_Point[5].transform.position;
        Ambulance.transform.rotation = Level_Start_Point[5].transform.rotation;
        Rcccam.GetComponent<RCC_Camera>().playerCar = Ambulance.transform;
        Levels[5].SetActive(true);
        CompleteCutScene_On_Off[5].SetActive(false);
        fadeout.SetActive(false);
    }

    // lvl-7
    void L7_Cut_scene_crashSound()
    {
        // Unlike the other levels, this swaps the clip on the cutscene camera's source and plays
        // it, because that source is already playing planesound.
        L7_cutscene_Cam.GetComponent<AudioSource>().clip = CrashPlaneSound;
        L7_cutscene_Cam.GetComponent<AudioSource>().Play();
    }

    void PlanCamOff()
    {
        // Level 7 timeline: Awake plays planesound on the plane camera, and 2 s later this
        // switches to the cutscene camera with fires lit. The crash sound follows at 10 s, the
        // fade step at 11 s and the handoff at 15 s.
        L7_cutscene_Cam.GetComponent<AudioSource>().clip = planesound;
        L7_cutscene_Cam.GetComponent<AudioSource>().Play();
        L7_PlaneCam.SetActive(false);
        L7_cutscene_Cam.SetActive(true);
        L7_cutscene_Fire[0].SetActive(true);
        L7_cutscene_Fire[1].SetActive(true);
        L7_cutscene_Fire[2].SetActive(true);
        Invoke("L7_Cut_scene_crashSound", 8f);
        Invoke("L7_cutscene_Fire_Delay", 9f);
    }

    void L7_cutscene_Fire_Delay()
    {
        Invoke("L7_CutScene_CamChange", 4f);
        fadeout.SetActive(true);
        fadeout.GetComponent<Animation>().Play("Fadeout");
    }

    void L7_CutScene_CamChange()
    {
        L7_cutscene_Cam.SetActive(false);
        Rcccam.SetActive(true);
        Canvas.SetActive(true);
        ObjectiveHide_Btn.SetActive(true);
        messageText.text = "一架飞机在山顶上坠毁，去救乘客吧。";
        message2Text.text = "一架飞机在山顶上坠毁，去救乘客吧。";
        Ambulance.transform.position = Level_Start_Point[6].transform.position;
        Ambulance.transform.rotation = Level_Start_Point[6].transform.rotation;
        Rcccam.GetComponent<RCC_Camera>().playerCar = Ambulance.transform;
        Levels[6].SetActive(true);
        CompleteCutScene_On_Off[6].SetActive(false);
        fadeout.SetActive(false);
    }

    // lvl-8
    void L8_cutscene_Fire_Delay()
    {
        // Level 8 hands off at 14 s with no fade; the handoffs for levels 8, 9 and 10 leave
        // fadeout as it is.
        Invoke("L8_CutScene_CamChange", 4f);
    }

    void L8_CutScene_CamChange()
    {
        L8_cutscene_Cam.SetActive(false);
        Rcccam.SetActive(true);
        Canvas.SetActive(true);
        ObjectiveHide_Btn.SetActive(true);
        messageText.text = "一辆警车在山区失去了控制，去救军官们吧。";
        message2Text.text = "一辆警车在山区失去了控制，去救军官们吧。";
        Steacher.SetActive(true);
        Ambulance.transform.position = Level_Start_Point[7].transform.position;
        Ambulance.transform.rotation = Level_Start_Point[7].transform.rotation;
        Rcccam.GetComponent<RCC_Camera>().playerCar = Ambulance.transform;
        Levels[7].SetActive(true);
        CompleteCutScene_On_Off[7].SetActive(false);
    }

    // lvl-9
    void L9_cutscene_Fire_Delay()
    {
        // Level 9 hands off at 12 s.
        Invoke("L9_CutScene_CamChange", 4f);
    }

    void L9_CutScene_CamChange()
    {
        L9_cutscene_Cam.SetActive(false);
        Rcccam.SetActive(true);
        Canvas.SetActive(true);
        ObjectiveHide_Btn.SetActive(true);
        messageText.text = "两辆车在山顶的地下通道里相撞，去拯救这些人吧。";
        message2Text.text = "两辆车在山顶的地下通道里相撞，去拯救这些人吧。";
        Ambulance.transform.position = Level_Start_Point[8].transform.position;
        Ambulance.transform.rotation = Level_Start_Point[8].transform.rotation;
        Rcccam.GetComponent<RCC_Camera>().playerCar = Ambulance.transform;   
        Levels[8].SetActive(true);
        CompleteCutScene_On_Off[8].SetActive(false);
    }

    // lvl-10
    void L10_Cut_scene_crashSound()
    {
        L10_cutscene_Cam.GetComponent<AudioSource>().enabled = true;
    }

    void L10_cutscene_Fire_Delay()
    {
        // Level 10 plays its sound at 6 s, shows the crash at 8 s and hands off at 12 s.
        L10_AccidentCrash.SetActive(true);
        Invoke("L10_CutScene_CamChange", 4f);
    }

    void L10_CutScene_CamChange()
    {
        L10_cutscene_Cam.SetActive(false);
        Rcccam.SetActive(true);
        Canvas.SetActive(true);
        ObjectiveHide_Btn.SetActive(true);
        messageText.text = "一辆汽车在高速公路上相撞，据报道有多人受伤。";
        message2Text.text = "一辆汽车在高速公路上相撞，据报道有多人受伤。";
        Steacher.SetActive(true);
        Ambulance.transform.position = Level_Start_Point[9].transform.position;
        Ambulance.transform.rotation = Level_Start_Point[9].transform.rotation;
        Rcccam.GetComponent<RCC_Camera>().playerCar = Ambulance.transform;
        Levels[9].SetActive(true);
        CompleteCutScene_On_Off[9].SetActive(false);
    }



    void Awake()
    {

        instnce = this;
        // The "Color" value indexes textures directly, so it must be below textures.Length or the
        // loop throws.
        int colorIndex = PlayerPrefs.GetInt("Color");

        meshes = gamObject.GetComponentsInChildren<MeshRenderer>();

       
        foreach (MeshRenderer meshRend in meshes)
        {
            // Renderer.material gives each renderer its own material instance, so the change
            // affects only these renderers.
            meshRend.material.mainTexture = textures[colorIndex];
        }
        


        uservalue = PlayerPrefs.GetInt("LevelNo");

        // The checks are independent, and only one can match. A LevelNo outside 1 to 10 starts no
        // cutscene, so this class never activates a level in that case.
        if (uservalue == 1)
        {
            CompleteCutScene_On_Off[0].SetActive(true);
            L1_cutscene_Cam.SetActive(true);
            Invoke("L1_Cut_scene_crashSound", 3f);
            Invoke("L1_cutscene_Fire_Delay", 4.5f);
        }

        if (uservalue == 2)
        {
            CompleteCutScene_On_Off[1].SetActive(true);
            L2_cutscene_Cam.SetActive(true);
            Invoke("L2_Cut_scene_crashSound", 3f);
            Invoke("L2_cutscene_Fire_Delay", 4.5f);
        }

        if (uservalue == 3)
        {
            policeCar_cutscene.SetActive(true);
            CompleteCutScene_On_Off[2].SetActive(true);
            L3_cutscene_Cam.SetActive(true);
            Invoke("L3_Cut_scene_crashSound", 3f);
            Invoke("L3_cutscene_Fire_Delay", 5f);
        }

        if (uservalue == 4)
        {
            CompleteCutScene_On_Off[3].SetActive(true);
            L4_cutscene_Cam.SetActive(true);
            Invoke("L4_Cut_scene_crashSound", 2f);
            Invoke("L4_cutscene_Fire_Delay", 3.5f);
        }

        if (uservalue == 5)
        {
            L5_Bus.SetActive(true);
            CompleteCutScene_On_Off[4].SetActive(true);
            L5_cutscene_Cam.SetActive(true);
            Invoke("L5_cutscene_Fire_Delay", 9f);
        }

        if (uservalue == 6)
        {
            CompleteCutScene_On_Off[5].SetActive(true);
            L6_cutscene_Cam.SetActive(true);
            Invoke("L6_Cut_scene_crashSound", 5f);
            Invoke("L6_cutscene_Fire_Delay", 5f);
        }

        if (uservalue == 7)
        {
            CompleteCutScene_On_Off[6].SetActive(true);
            L7_PlaneCam.SetActive(true);
            L7_PlaneCam.GetComponent<AudioSource>().clip = planesound;
            L7_PlaneCam.GetComponent<AudioSource>().Play();
            Invoke("PlanCamOff", 2f);

        }

        if (uservalue == 8)
        {
            CompleteCutScene_On_Off[7].SetActive(true);
            L8_cutscene_Cam.SetActive(true);
            Invoke("L8_cutscene_Fire_Delay", 10f);
        }

        if (uservalue == 9)
        {
            CompleteCutScene_On_Off[8].SetActive(true);
            L9_cutscene_Cam.SetActive(true);
            Invoke("L9_cutscene_Fire_Delay", 8f);

        }

        if (uservalue == 10)
        {
            CompleteCutScene_On_Off[9].SetActive(true);
            L10_cutscene_Cam.SetActive(true);
            Invoke("L10_Cut_scene_crashSound", 6f);
            Invoke("L10_cutscene_Fire_Delay", 8f);
        }

    }

    void Start()
    {       
        vc = FindObjectOfType<Ambulance>();

        sm = FindObjectOfType<SoundManager>();

        // Restart and Next load this scene without touching Time.timeScale, which may still be 0
        // from a pause or completion; resetting it here lets the cutscene Invokes run.
        Time.timeScale = 1f;
        tc = FindObjectOfType<Timer>();

    }

    public void Pause()
    {
        // The pause dialog appears at once, but time only freezes 1.5 s later in PauseDelay.
        WLSDKManager.Instance.ShowNativeInterstitial();
        WLSDKManager.Instance.HideHelperBanner();
        GetComponent<AudioSource>().PlayOneShot(Buttonsound);
        Pause_Dialouge_Box.SetActive(true);
        Invoke("PauseDelay", 1.5f);
    }

    void PauseDelay()
    {
        // The ambulance lights are switched off before time is frozen.
        AmbulanceSoundon.gameObject.GetComponent<PoliceLights>().activeLight = false;
        Time.timeScale = 0f;
    }

    public void Objective_Show()
    {
        // Both objects play the same animation, and the swap of which one is active waits 2 s for
        // it to finish.
        ObjectiveShow.GetComponent<Animation>().Play("Objective_BtnAnim");
        ObjectiveHide_Btn.GetComponent<Animation>().Play("Objective_BtnAnim");
        Invoke("Objective_Change", 2f);
    }

    void Objective_Change()
    {
        ObjectiveHide_Btn.SetActive(true);
        ObjectiveShow.SetActive(false);
    }

    public void Objective_Hide()
    {
        // Mirror of Objective_Show: after the 2 s hide animation the show object becomes active
        // again.
        ObjectiveShow.GetComponent<Animation>().Play("Objective_hideAnim");
        ObjectiveHide_Btn.GetComponent<Animation>().Play("Objective_hideAnim");
        Invoke("ObjectiveHide_Change", 2f);
    }

    void ObjectiveHide_Change()
    {
        ObjectiveHide_Btn.SetActive(false);
        ObjectiveShow.SetActive(true);
    }

    public void Restart()
    {
        // The dialog is closed and the scene reloads with the level number unchanged.
        WLSDKManager.Instance.ShowHelperFullscreenAd();
        WLSDKManager.Instance.ShowHelperBannerView();
        GetComponent<AudioSource>().PlayOneShot(Buttonsound);
        LevelCompleteDialouge.SetActive(false);
        SceneManager.LoadScene("Gameplay");
    }

    void SoundDelay()
    {
        // Uses the SoundManager found in Start.
        sm.soundon();
    }

    public void Resume()
    {
        // Cancels a pending PauseDelay so a resume within 1.5 s of pausing is not followed by a
        // freeze.
        CancelInvoke("PauseDelay");
        GetComponent<AudioSource>().PlayOneShot(Buttonsound);
        AmbulanceSoundon.gameObject.GetComponent<PoliceLights>().activeLight = true;
        Time.timeScale = 1f;
        Pause_Dialouge_Box.SetActive(false);
        WLSDKManager.Instance.ShowHelperBannerView();
    }

    public void MainMenu()
    {
        WLSDKManager.Instance.ShowNativeInterstitial();
        WLSDKManager.Instance.HideHelperBanner();
        GetComponent<AudioSource>().PlayOneShot(Buttonsound);
        // Time is restored before leaving, since a pause or completion may have left it at 0.
        Time.timeScale = 1f;
        SceneManager.LoadScene("Main_Menu");
    }

    public void Next()
    {
        WLSDKManager.Instance.ShowHelperFullscreenAd();
        WLSDKManager.Instance.ShowHelperBannerView();
        GetComponent<AudioSource>().PlayOneShot(Buttonsound);
        // Advances the stored level and wraps after 10, for example 4 becomes 5 and 10 becomes 1,
        // then reloads the scene so Awake picks the new level.
        int value = PlayerPrefs.GetInt("LevelNo");
        if (value < 10)
        {
            PlayerPrefs.SetInt("LevelNo", value + 1);
            Levels[1].SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt("LevelNo", 1);
        }
        SceneManager.LoadScene("Gameplay");

    }

    public void onComplete()
    {
        // Completion goes through ShowCompletePanel after the ad calls.
        WLSDKManager.Instance.ShowNativeInterstitial();
        WLSDKManager.Instance.HideHelperBanner();
        ShowCompletePanel();
    }

    public void ShowBaoxiang()
    {
        // The chest object is activated before Init is called on OpenBaoxiang.instance.
        baoxiang.SetActive(true);
        OpenBaoxiang.instance.Init();
    }


    public void ShowCompletePanel()
    {
        // Unlocks the level after the current one, keeping any later level already unlocked. On
        // level 10 this stores 11.
        PlayerPrefs.SetInt("UnlockLevels", Mathf.Max(PlayerPrefs.GetInt("UnlockLevels"), uservalue + 1));
        LevelCompleteDialouge.SetActive(true);
        Invoke("CompleteTimescaledelay", 2f);

    }

    /// <summary>
    /// Called 2 s after the complete dialog appears, from ShowCompletePanel or Later; it turns the
    /// lights off and then freezes time.
    /// </summary>
    void CompleteTimescaledelay()
    {
        AmbulanceSoundon.gameObject.GetComponent<PoliceLights>().activeLight = false;
        Time.timeScale = 0f;
    }

    public void RewardedVideoDialogueShow(string check)
    {

        // FindGameObjectWithTag returns null when nothing carries the tag, so a scene without an
        // object tagged "LevelL" holding a Timer throws at the Timer line.
        Car = GameObject.FindGameObjectWithTag("traffic");
        ActiveLevel = GameObject.FindGameObjectWithTag("LevelL");
        // "Health" and "Time" open their dialogs. Any other string, such as "Petrol" from
        // Image_Timer, opens none of them but still stops the Timer and freezes time.
        if (check == "Health")
        {
            RewardedHealthVideoDialogue.SetActive(true);
        }

        if (check == "Time")
        {
            RewardedTimerVideoDialogue.SetActive(true);
        }
        ActiveLevel.gameObject.GetComponent<Timer>().enabled = false;

        Time.timeScale = 0f;
    }


    public void AfterTimerWatchVideo()
    {
        // The Timer is looked up again because the one cached in Start may no longer be the active
        // level's.
        tc = FindObjectOfType<Timer>();
        Time.timeScale = 1f;
        Car = GameObject.FindGameObjectWithTag("traffic");
        ActiveLevel = GameObject.FindGameObjectWithTag("LevelL");
        TimerReviveHealthBar.fillAmount = 1;
        RewardedTimerVideoDialogue.SetActive(false);
        ActiveLevel.gameObject.GetComponent<Timer>().enabled = true;
        // revive() runs first, then the switch overrides the clock per level: levels 1–2 get 1:30,
        // levels 3–4 get 2:00, and each later level adds 30 s up to 5:00 for level 10. For
        // example, level 5 gets tc.Minutes 2 and tc.Seconds 30. Any other level keeps whatever
        // revive() set.
        tc.revive();

        switch (uservalue)
        {
            case 1:

                print("350----vbosdho");
                Time.timeScale = 1f;
                tc.Minutes = 1;
                tc.Seconds = 30;
                ActiveLevel.gameObject.GetComponent<Timer>().enabled = true;
                break;

            case 2:
                tc.Minutes = 1;
                tc.Seconds = 30;
                Time.timeScale = 1f;

                ActiveLevel.gameObject.GetComponent<Timer>().enabled = true;
                break;

            case 3:
                tc.Minutes = 2;
                tc.Seconds = 0;
                Time.timeScale = 1f;

                ActiveLevel.gameObject.GetComponent<Timer>().enabled = true;
                break;

            case 4:
                tc.Minutes = 2;
                tc.Seconds = 0;
                Time.timeScale = 1f;

                ActiveLevel.gameObject.GetComponent<Timer>().enabled = true;
                break;

            case 5:
                tc.Minutes = 2;
                tc.Seconds = 30;
                Time.timeScale = 1f;

                ActiveLevel.gameObject.GetComponent<Timer>().enabled = true;
                break;

            case 6:
                tc.Minutes = 3;
                tc.Seconds = 0;
                Time.timeScale = 1f;

                ActiveLevel.gameObject.GetComponent<Timer>().enabled = true;
                break;

            case 7:
                tc.Minutes = 3;
                tc.Seconds = 30;
                Time.timeScale = 1f;

                ActiveLevel.gameObject.GetComponent<Timer>().enabled = true;
                break;

            case 8:
                tc.Minutes = 4;
                tc.Seconds = 0;
                Time.timeScale = 1f;

                ActiveLevel.gameObject.GetComponent<Timer>().enabled = true;
                break;

            case 9:
                tc.Minutes = 4;
                tc.Seconds = 30;
                Time.timeScale = 1f;

                ActiveLevel.gameObject.GetComponent<Timer>().enabled = true;
                break;

            case 10:
                tc.Minutes = 5;
                tc.Seconds = 0;
                Time.timeScale = 1f;

                ActiveLevel.gameObject.GetComponent<Timer>().enabled = true;
                break;
        }
    }

    public void AfterHealthWatchVideo()
    {
        Time.timeScale = 1f;
        // Both the dialog's bar and the ambulance's own health bar from Start are refilled, and
        // the level Timer stopped by RewardedVideoDialogueShow is re-enabled.
        HealthReviveBar.fillAmount = 1;
        Car = GameObject.FindGameObjectWithTag("traffic");
        ActiveLevel = GameObject.FindGameObjectWithTag("LevelL");
        RewardedHealthVideoDialogue.SetActive(false);
        ActiveLevel.gameObject.GetComponent<Timer>().enabled = true;
        vc.HealthBar.fillAmount = 1;
        Time.timeScale = 1f;
    }

    public void OkButtonNoVideoAvailable()
    {

        // Time is unfrozen and every revive dialog is closed before the run is treated as failed.
        Time.timeScale = 1f;

        NoVideoAvailableDialogue.SetActive(false);
        RewardedTimerVideoDialogue.SetActive(false);
        RewardedHealthVideoDialogue.SetActive(false);

        LevelField();

    }

    public void LevelField()
    {
        print("LevelField");
        WLSDKManager.Instance.ShowNativeInterstitial();
        WLSDKManager.Instance.HideHelperBanner();
        // The failure panel shows at once; after 1.5 s FieldDelay shows UI_Hide and freezes time.
        Level_Field.SetActive(true);
        Invoke("FieldDelay", 1.5f);
    }

    void FieldDelay()
    {
        UI_Hide.SetActive(true);
        Time.timeScale = 0;
    }

    public void Message_ok()
    {
    }

    void ObjectiveDelay()
    {
    }

    public void rate_us()
    {
    }

    public void Later()
    {

        // Reopens the complete dialog with the same 2 s freeze as ShowCompletePanel, but without
        // writing UnlockLevels.
        Time.timeScale = 1f;
        Rate_us_Dialouge.SetActive(false);
        LevelCompleteDialouge.SetActive(true);
        Invoke("CompleteTimescaledelay", 2f);
    }


    public void AmbSoundOn()
    {
            // The first call switches the lights off, because value starts at 0; each later call
            // flips them.
            if (value == 0)
            {
                AmbulanceSoundon.gameObject.GetComponent<PoliceLights>().activeLight = false;               
                value = 1;
            }

            else
            {
                AmbulanceSoundon.gameObject.GetComponent<PoliceLights>().activeLight = true;
                value = 0;                
            }  
    }
}
