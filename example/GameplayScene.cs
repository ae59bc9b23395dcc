/*
 * Stands in for the Gameplay scene file. Load saves the level and colour to PlayerPrefs and
 * registers Build, so every SceneManager.LoadScene of Gameplay first empties the object list and
 * pending Invokes and then rebuilds the same objects. Build makes nearly every object inactive and
 * turns the LevelManage holder on only at the end, so its Awake sees every field already wired.
 * Crash and Refill play physics contacts by calling the ambulance scripts' handlers through
 * SendMessage, and Refill also drives frames itself through Time.Run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the Gameplay scene: builds its objects in code, in place of the scene
/// file, wires every field that the scripts reach and delivers the ambulance's contacts. Art and
/// sounds are blank placeholders.
/// </summary>
public static class GameplayScene
{
    /// <summary>
    /// Each level's time in seconds, the budget that AfterTimerWatchVideo gives it.
    /// </summary>
    static readonly int[] budgets = { 90, 90, 120, 120, 150, 180, 210, 240, 270, 300 };

    /// <summary>
    /// Saves the level and colour, registers the builder so that Restart and Next rebuild the
    /// scene, and loads it.
    /// </summary>
    public static void Load(int level, int color)
    {
        PlayerPrefs.SetInt("LevelNo", level);
        PlayerPrefs.SetInt("Color", color);
        // Register must come before LoadScene, which looks the builder up by name and builds
        // nothing if none is registered.
        SceneManager.Register("Gameplay", Build);
        SceneManager.LoadScene("Gameplay");
    }

    /// <summary>
    /// The traffic car hits the ambulance.
    /// </summary>
    public static void Crash()
    {
        // Only an active object tagged traffic is found, and Ambulance acts only on that tag. Each
        // call takes a tenth off the health bar, and the tenth call from full brings it to 0,
        // which Image clamps.
        Collision collision = new Collision { gameObject = GameObject.FindGameObjectWithTag("traffic") };
        // SendMessage calls the method on every script of the ambulance that has it, private ones
        // too.
        Object.FindObjectOfType<Ambulance>().gameObject.SendMessage("OnCollisionEnter", collision);
    }

    /// <summary>
    /// The ambulance drives into the refill point and stays there, a trigger contact every frame,
    /// until it is released, for a minute at most. A refill point already used is off, and nothing
    /// happens.
    /// </summary>
    public static void Refill()
    {
        GameObject ambulance = Object.FindObjectOfType<Ambulance>().gameObject;
        GameObject petrol = GameObject.FindGameObjectWithTag("Petrol");
        // FindGameObjectWithTag skips inactive objects, which is how a used refill point is told
        // apart here.
        if (petrol == null)
        {
            return;
        }
        ambulance.SendMessage("OnTriggerEnter", petrol.GetComponent<Collider>());
        // 3600 frames of a sixtieth of a second make the minute. The loop ends early once the
        // ambulance is no longer kinematic or the petrol object is off, which the refuel test
        // expects as soon as the tank is full.
        for (int frame = 0; frame < 3600 && ambulance.GetComponent<Rigidbody>().isKinematic && petrol.activeSelf; frame++)
        {
            // Run rounds seconds times 60, so this is exactly one frame, and Update and any due
            // Invokes run between stay contacts.
            Time.Run(1f / 60);
            ambulance.SendMessage("OnTriggerStay", petrol.GetComponent<Collider>());
        }
    }

    /// <summary>
    /// Parents before activating so that the Awake pass in SetActive sees the real hierarchy. An
    /// active child of an inactive parent stays inactive in hierarchy, and the tag stays null
    /// unless one is given.
    /// </summary>
    static GameObject Make(string name, bool active, Transform parent = null, string tag = null)
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// On an object made active, the new script gets Awake at once from AddComponent. On an
    /// inactive one it waits until the object becomes active in hierarchy.
    /// </summary>
    static T Add<T>(string name, bool active, Transform parent = null) where T : Component, new()
    {
        return Make(name, active, parent).AddComponent<T>();
    }

    /// <summary>
    /// Names count from 1, so Many("Level", 10) gives Level1 to Level10 at indices 0 to 9, all
    /// inactive and unparented.
    /// </summary>
    static GameObject[] Many(string name, int count)
    {
        return Enumerable.Range(1, count).Select(i => Make(name + i, false)).ToArray();
    }

    /// <summary>
    /// A cutscene camera here is only an inactive object carrying an AudioSource.
    /// </summary>
    static GameObject Cam(string name)
    {
        return Add<AudioSource>(name, false).gameObject;
    }

    static void Build()
    {
        // Kept inactive so that LevelManage, added next, gets no Awake until the last step of
        // Build, after all its fields are set.
        GameObject manager = Make("LevelManage", false);
        manager.AddComponent<AudioSource>();
        LevelManage lm = manager.AddComponent<LevelManage>();

        lm.L1_cutscene_Cam = Cam("L1_cutscene_Cam");
        lm.L2_cutscene_Cam = Cam("L2_cutscene_Cam");
        lm.L3_cutscene_Cam = Cam("L3_cutscene_Cam");
        lm.L4_cutscene_Cam = Cam("L4_cutscene_Cam");
        lm.L5_cutscene_Cam = Cam("L5_cutscene_Cam");
        lm.L6_cutscene_Cam = Cam("L6_cutscene_Cam");
        lm.L7_cutscene_Cam = Cam("L7_cutscene_Cam");
        lm.L7_PlaneCam = Cam("L7_PlaneCam");
        lm.L8_cutscene_Cam = Cam("L8_cutscene_Cam");
        lm.L9_cutscene_Cam = Cam("L9_cutscene_Cam");
        lm.L10_cutscene_Cam = Cam("L10_cutscene_Cam");
        lm.L1_Crash = Make("L1_Crash", false);
        lm.L2_Crash = Make("L2_Crash", false);
        lm.L3_PoliceBreakCar = Make("L3_PoliceBreakCar", false);
        lm.policeCar_cutscene = Make("policeCar_cutscene", false);
        lm.L4_acidentCrash = Make("L4_acidentCrash", false);
        lm.L5_Bus = Make("L5_Bus", false);
        lm.L10_AccidentCrash = Make("L10_AccidentCrash", false);
        lm.cutscene_Fire = Many("cutscene_Fire", 2);
        lm.L2_cutscene_Fire = Many("L2_cutscene_Fire", 2);
        lm.L3_cutscene_Fire = Many("L3_cutscene_Fire", 2);
        lm.L4_cutscene_Fire = Many("L4_cutscene_Fire", 3);
        lm.L7_cutscene_Fire = Many("L7_cutscene_Fire", 3);
        lm.CompleteCutScene_On_Off = Many("CompleteCutScene_On_Off", 10);
        // Levels and Level_Start_Point line up by index: level n sits at n minus one.
        lm.Levels = Many("Level", 10);
        lm.Level_Start_Point = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            // The LevelL tag lets Program find whichever level object is active.
            lm.Levels[i].tag = "LevelL";
            Timer timer = lm.Levels[i].AddComponent<Timer>();
            // budgets is indexed by level minus one and split into minutes and seconds, so level
            // 5's 150 becomes 2:30, the time the revive test expects.
            timer.Minutes = budgets[i] / 60;
            timer.Seconds = budgets[i] % 60;
            lm.Level_Start_Point[i] = Make("Level_Start_Point" + (i + 1), true);
            // Every start point differs, for example (100, 0, 0) with rotation y 0.1 for i = 0 and
            // (1000, 0, 450) with y 1 for i = 9, so the tests can tell which one the ambulance was
            // moved to.
            lm.Level_Start_Point[i].transform.position = new Vector3(100 * (i + 1), 0, 50 * i);
            lm.Level_Start_Point[i].transform.rotation = new Quaternion(0, .1f * (i + 1), 0, 1);
        }

        // The Canvas starts inactive, so its children, active themselves, stay hidden until it is
        // turned on.
        lm.Canvas = Make("Canvas", false);
        Image_Timer fuel = lm.Canvas.AddComponent<Image_Timer>();
        fuel.Time_Image = Add<Image>("Time_Image", true, lm.Canvas.transform);
        fuel.Fuel_Filler = Add<Image>("Fuel_Filler", true, lm.Canvas.transform);
        lm.messageText = Add<Text>("messageText", true, lm.Canvas.transform);
        lm.message2Text = Add<Text>("message2Text", true, lm.Canvas.transform);
        // These Images start full, with fillAmount 1, as does the ambulance's health bar.
        lm.HealthReviveBar = Add<Image>("HealthReviveBar", true);
        lm.TimerReviveHealthBar = Add<Image>("TimerReviveHealthBar", true);
        lm.RewardedTimerVideoDialogue = Make("RewardedTimerVideoDialogue", false);
        lm.RewardedHealthVideoDialogue = Make("RewardedHealthVideoDialogue", false);
        lm.NoVideoAvailableDialogue = Make("NoVideoAvailableDialogue", false);
        lm.Pause_Dialouge_Box = Make("Pause_Dialouge_Box", false);
        lm.LevelCompleteDialouge = Make("LevelCompleteDialouge", false);
        lm.Rate_us_Dialouge = Make("Rate_us_Dialouge", false);
        lm.Level_Field = Make("Level_Field", false);
        lm.UI_Hide = Make("UI_Hide", false);
        lm.Steacher = Make("Steacher", false);
        lm.ObjectiveShow = Add<Animation>("ObjectiveShow", false).gameObject;
        lm.ObjectiveHide_Btn = Add<Animation>("ObjectiveHide_Btn", false).gameObject;
        lm.fadeout = Add<Animation>("fadeout", false).gameObject;
        // The tests expect the playerCar of this RCC_Camera to be the ambulance after the
        // handover.
        lm.Rcccam = Add<RCC_Camera>("Rcccam", false).gameObject;

        lm.Ambulance = Make("Ambulance", true);
        lm.Ambulance.AddComponent<Rigidbody>();
        // The health bar lives under the inactive Canvas, yet Ambulance still reaches it through
        // this field.
        lm.Ambulance.AddComponent<Ambulance>().HealthBar = Add<Image>("HealthBar", true, lm.Canvas.transform);
        // Holds three renderers, each with its own Material, which take the colour texture.
        lm.gamObject = Make("gamObject", true, lm.Ambulance.transform);
        for (int i = 0; i < 3; i++)
        {
            Add<MeshRenderer>("Mesh" + i, true, lm.gamObject.transform);
        }
        // The tests expect every renderer under gamObject to end up with textures[color], so the
        // colour given to Load selects one of these three.
        lm.textures = Enumerable.Range(0, 3).Select(i => new Texture { name = "Texture" + i }).ToArray();
        lm.AmbulanceSoundon = Make("AmbulanceSoundon", true, lm.Ambulance.transform);
        // The lights start inactive and the siren enabled. PoliceLights.Update sets all three
        // every frame from activeLight.
        PoliceLights lights = lm.AmbulanceSoundon.AddComponent<PoliceLights>();
        lights.redLight = Make("redLight", false, lm.AmbulanceSoundon.transform);
        lights.blueLight = Make("blueLight", false, lm.AmbulanceSoundon.transform);
        lights.siren = lm.AmbulanceSoundon.AddComponent<AudioSource>();
        lm.Buttonsound = new AudioClip { name = "Buttonsound" };
        lm.planesound = new AudioClip { name = "planesound" };
        lm.CrashPlaneSound = new AudioClip { name = "CrashPlaneSound" };

        lm.baoxiang = Make("baoxiang", false);
        // OpenBaoxiang sits on an inactive object, so its Awake, and with it the static instance,
        // comes only when baoxiang first becomes active in hierarchy.
        OpenBaoxiang chest = lm.baoxiang.AddComponent<OpenBaoxiang>();
        chest.closeBaoxiang = Make("closeBaoxiang", true, lm.baoxiang.transform);
        chest.openBaoxiang = Make("openBaoxiang", false, lm.baoxiang.transform);
        // The refill point that Refill looks up; Ambulance reacts only to the Petrol tag.
        Make("Petrol", true, null, "Petrol").AddComponent<Collider>();
        // The object that Crash finds; it carries no components of its own.
        Make("TrafficCar", true, null, "traffic");
        Add<SoundManager>("SoundManager", true);
        // This comes last so LevelManage's Awake runs with every field filled. Start follows on
        // the first frame of Time.Run.
        manager.SetActive(true);
    }
}
