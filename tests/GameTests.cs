/*
 * Plays LevelManage end to end. Each test loads a fresh Gameplay scene through Play, runs frames
 * with Time.Run at 60 a second, presses buttons by calling LevelManage methods and reads back the
 * objects that Build wired. LoadScene clears only the object list and pending Invokes, so
 * PlayerPrefs, Time.timeScale and Time.time carry from one test into the next. The helpers shorten
 * a level's Timer to its last second and sample the siren lights over one flash cycle.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays the Gameplay scene as the example builds it, through the stand-in's frame loop. One
/// class, so that the tests, which share the engine's static state, run one at a time.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Frames run are Math.Round(seconds * 60), so Play(level, 0) only builds the scene and runs no
    /// Start or Update.
    /// </summary>
    static LevelManage Play(int level, float seconds, int color = 0)
    {
        GameplayScene.Load(level, color);
        Time.Run(seconds);
        return LevelManage.instnce;
    }

    /// <summary>
    /// Lets the level's Timer run out: one second before 0:00, then a little over a second.
    /// </summary>
    static Timer RunOutOfTime(LevelManage lm, int level)
    {
        // Levels is zero-based, while level numbers start at 1.
        Timer timer = lm.Levels[level - 1].GetComponent<Timer>();
        timer.Minutes = 0;
        timer.Seconds = 1;
        // Sixty frames bring the Timer's elapsed to about one second, and the extra tenth makes
        // sure the tick from 0:01 to 0:00 happens despite float rounding. That tick asks for the
        // time dialog, and it needs time not to be frozen.
        Time.Run(1.1f);
        return timer;
    }

    /// <summary>
    /// Whether the red light, the blue light and the siren were on at some frame in half a second.
    /// </summary>
    static (bool, bool, bool) Lights(LevelManage lm)
    {
        PoliceLights lights = lm.AmbulanceSoundon.GetComponent<PoliceLights>();
        bool red = false, blue = false, siren = false;
        // Thirty frames make half a second, one full PoliceLights cycle. With activeLight on, both
        // the red quarter second and the blue one are seen, and |= keeps any frame that was on.
        for (int i = 0; i < 30; i++)
        {
            Time.Run(1f / 60);
            red |= lights.redLight.activeSelf;
            blue |= lights.blueLight.activeSelf;
            siren |= lights.siren.enabled;
        }
        return (red, blue, siren);
    }

    [Theory]
    [InlineData(1, 2, 8.5f, "一辆红色轿车被一辆轿车撞了，去救人们吧。")]
    [InlineData(7, 1, 15f, "一架飞机在山顶上坠毁，去救乘客吧。")]
    public void LevelStart_PlaysTheCutsceneThenHandsOverInTheSavedColour(int level, int color, float handover, string objective)
    {
        // Stops 0.2 s before the level's handover (8.5 s for level 1, 15 s for level 7) while the
        // cutscene camera is still on. The next 0.4 s crosses the handover.
        LevelManage lm = Play(level, handover - .2f, color);
        GameObject cam = level == 1 ? lm.L1_cutscene_Cam : lm.L7_cutscene_Cam;
        Assert.True(cam.activeSelf);
        Assert.False(lm.Rcccam.activeSelf);

        Time.Run(.4f);
        Assert.False(cam.activeSelf);
        Assert.True(lm.Rcccam.activeSelf && lm.Canvas.activeSelf);
        Assert.Equal(objective, lm.messageText.text);
        Assert.Equal(objective, lm.message2Text.text);
        // Vector3 and Quaternion are structs, so Assert.Equal compares their fields, and the
        // ambulance must sit exactly on its level's start point.
        Assert.Equal(lm.Level_Start_Point[level - 1].transform.position, lm.Ambulance.transform.position);
        Assert.Equal(lm.Level_Start_Point[level - 1].transform.rotation, lm.Ambulance.transform.rotation);
        Assert.Same(lm.Ambulance.transform, lm.Rcccam.GetComponent<RCC_Camera>().playerCar);
        Assert.True(lm.Levels[level - 1].activeSelf);
        Assert.False(lm.CompleteCutScene_On_Off[level - 1].activeSelf);
        // All three renderers must share the very Texture that the colour picks.
        Assert.All(lm.gamObject.GetComponentsInChildren<MeshRenderer>(), m => Assert.Same(lm.textures[color], m.material.mainTexture));
    }

    [Fact]
    public void Fuel_DrainsEveryFrameAndWhenEmptyStopsTheTimerAndTime()
    {
        LevelManage lm = Play(1, 9);
        Image fuel = lm.Canvas.GetComponent<Image_Timer>().Fuel_Filler;
        float before = fuel.fillAmount;
        Time.Run(1f / 60);
        // One frame drains 0.0002 of the tank, checked to five decimals.
        Assert.Equal(before - .0002f, fuel.fillAmount, 5);

        // 84 s is 5040 frames, draining 1.008, more than a full tank, so the tank is empty
        // whatever the first 9 s left.
        Time.Run(84);
        Assert.Equal(0, fuel.fillAmount);
        // Running dry opens neither revive dialog, yet it still stops the Timer and freezes time.
        Assert.False(lm.RewardedTimerVideoDialogue.activeSelf || lm.RewardedHealthVideoDialogue.activeSelf);
        Assert.False(lm.Levels[0].GetComponent<Timer>().enabled);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void Refuel_HoldsTheAmbulanceUntilTheTankIsFullThenReleasesIt()
    {
        LevelManage lm = Play(1, 30);
        Image fuel = lm.Canvas.GetComponent<Image_Timer>().Fuel_Filler;
        Rigidbody body = lm.Ambulance.GetComponent<Rigidbody>();
        GameObject petrol = GameObject.FindGameObjectWithTag("Petrol");
        // Entering the trigger alone holds the car, and the test expects the fill amount unchanged
        // over the next second while it is held.
        lm.Ambulance.SendMessage("OnTriggerEnter", petrol.GetComponent<Collider>());
        float held = fuel.fillAmount;
        Time.Run(1);
        Assert.True(body.isKinematic);
        Assert.Equal(held, fuel.fillAmount);

        // Refill finds the point still active, enters it again and sends stay contacts until the
        // tank is full, the point is off and the car is released. Draining then resumes.
        GameplayScene.Refill();
        Assert.Equal(1, fuel.fillAmount);
        Assert.False(petrol.activeSelf);
        Assert.False(body.isKinematic);
        Time.Run(1);
        Assert.True(fuel.fillAmount < 1);
    }

    [Fact]
    public void TimeRevive_OpensTheDialogAtZeroThenRestartsWithTheLevelsBudget()
    {
        // Level 5's budget is 150 s, so the revive must restore 2:30, not 0:01.
        LevelManage lm = Play(5, 14);
        Timer timer = RunOutOfTime(lm, 5);
        Assert.True(lm.RewardedTimerVideoDialogue.activeSelf);
        Assert.False(timer.enabled);
        Assert.Equal(0, Time.timeScale);

        lm.AfterTimerWatchVideo();
        Assert.False(lm.RewardedTimerVideoDialogue.activeSelf);
        Assert.True(timer.enabled);
        Assert.Equal((2, 30), (timer.Minutes, timer.Seconds));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Timer_AtZeroAsksForTheDialogOnce()
    {
        LevelManage lm = Play(1, 9);
        Timer timer = RunOutOfTime(lm, 1);
        Assert.True(lm.RewardedTimerVideoDialogue.activeSelf);

        // The dialog is hidden by hand so that a second request would show up.
        lm.RewardedTimerVideoDialogue.SetActive(false);
        // Turns the Timer back on at 0:00 without a new budget.
        lm.AfterHealthWatchVideo();
        // Timer.Update returns at once at 0:00, so two seconds pass with no new request.
        Time.Run(2);
        Assert.False(lm.RewardedTimerVideoDialogue.activeSelf);
        Assert.Equal((0, 0), (timer.Minutes, timer.Seconds));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void HealthRevive_CrashesEmptyTheBarThenTheVideoFillsIt()
    {
        LevelManage lm = Play(1, 9);
        Image health = lm.Ambulance.GetComponent<Ambulance>().HealthBar;
        // Nine crashes leave about a tenth of health and no dialog. The tenth empties the bar, and
        // the health dialog then also stops the Timer and time.
        for (int i = 0; i < 9; i++)
        {
            GameplayScene.Crash();
        }
        Assert.False(lm.RewardedHealthVideoDialogue.activeSelf);
        GameplayScene.Crash();
        Assert.Equal(0, health.fillAmount);
        Assert.True(lm.RewardedHealthVideoDialogue.activeSelf);
        Assert.False(lm.Levels[0].GetComponent<Timer>().enabled);
        Assert.Equal(0, Time.timeScale);

        lm.AfterHealthWatchVideo();
        Assert.False(lm.RewardedHealthVideoDialogue.activeSelf);
        Assert.Equal(1, health.fillAmount);
        Assert.True(lm.Levels[0].GetComponent<Timer>().enabled);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void NoVideo_ClosesTheDialogsAndFailsTheLevel()
    {
        LevelManage lm = Play(1, 9);
        for (int i = 0; i < 10; i++)
        {
            GameplayScene.Crash();
        }
        // OK on the open health dialog fails the level. Time keeps running at first, then within
        // 1.6 s UI_Hide appears and time freezes.
        lm.OkButtonNoVideoAvailable();
        Assert.False(lm.RewardedHealthVideoDialogue.activeSelf);
        Assert.True(lm.Level_Field.activeSelf);
        Assert.False(lm.UI_Hide.activeSelf);
        Assert.Equal(1, Time.timeScale);

        Time.Run(1.6f);
        Assert.True(lm.UI_Hide.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PauseAndResume_FreezeTimeAndTheLightsAfterTheDialog()
    {
        LevelManage lm = Play(1, 9);
        // The pause dialog appears at once, but time freezes only after a delay of at most 1.6 s.
        // Lights and siren are expected off while paused.
        lm.Pause();
        Assert.True(lm.Pause_Dialouge_Box.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Time.Run(1.6f);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal((false, false, false), Lights(lm));

        lm.Resume();
        Assert.Equal(1, Time.timeScale);
        Assert.False(lm.Pause_Dialouge_Box.activeSelf);
        Assert.Equal((true, true, true), Lights(lm));

        // A Resume before the freeze cancels it.
        lm.Pause();
        // Resume after 1 s, before the freeze is due, must leave time running and the lights on.
        Time.Run(1f);
        lm.Resume();
        Time.Run(1f);
        Assert.Equal(1, Time.timeScale);
        Assert.True(lm.AmbulanceSoundon.GetComponent<PoliceLights>().activeLight);
    }

    [Fact]
    public void Objective_HideAndShowPlayTheirAnimationsThenSwap()
    {
        LevelManage lm = Play(1, 9);
        lm.Objective_Hide();
        Assert.True(lm.ObjectiveShow.GetComponent<Animation>().IsPlaying("Objective_hideAnim"));
        Assert.True(lm.ObjectiveHide_Btn.GetComponent<Animation>().IsPlaying("Objective_hideAnim"));
        // The swap is expected between 1.9 s and 2.1 s after the press.
        Time.Run(1.9f);
        Assert.True(lm.ObjectiveHide_Btn.activeSelf);
        Time.Run(.2f);
        Assert.False(lm.ObjectiveHide_Btn.activeSelf);
        Assert.True(lm.ObjectiveShow.activeSelf);

        lm.Objective_Show();
        Assert.True(lm.ObjectiveShow.GetComponent<Animation>().IsPlaying("Objective_BtnAnim"));
        Assert.True(lm.ObjectiveHide_Btn.GetComponent<Animation>().IsPlaying("Objective_BtnAnim"));
        Time.Run(2.1f);
        Assert.True(lm.ObjectiveHide_Btn.activeSelf);
        Assert.False(lm.ObjectiveShow.activeSelf);
    }

    [Fact]
    public void LevelComplete_UnlocksTheNextLevelAndFreezesAfterTheDialog()
    {
        LevelManage lm = Play(3, 10);
        lm.onComplete();
        // Completing level 3 unlocks level 4.
        Assert.Equal(4, PlayerPrefs.GetInt("UnlockLevels"));
        Assert.True(lm.LevelCompleteDialouge.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Time.Run(2.1f);
        Assert.Equal(0, Time.timeScale);

        // The rate-us dialog is opened by hand so that Later has it to close.
        lm.Rate_us_Dialouge.SetActive(true);
        lm.Later();
        Assert.False(lm.Rate_us_Dialouge.activeSelf);
        Assert.True(lm.LevelCompleteDialouge.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Time.Run(2.1f);
        Assert.Equal(0, Time.timeScale);

        // Completing an earlier level keeps the later levels unlocked.
        Play(2, 1).onComplete();
        // PlayerPrefs lives for the whole process, so the 4 stored earlier is still there, and
        // completing level 2 must not lower it.
        Assert.Equal(4, PlayerPrefs.GetInt("UnlockLevels"));
    }

    [Fact]
    public void NextRestartAndMainMenu_LoadTheirScenes()
    {
        LevelManage lm = Play(3, 10);
        // Next goes to level 4 with a new LevelManage, whose level 4 cutscene camera is already on
        // before any frame runs.
        lm.Next();
        LevelManage next = LevelManage.instnce;
        Assert.NotSame(lm, next);
        Assert.Equal(4, PlayerPrefs.GetInt("LevelNo"));
        Assert.True(next.L4_cutscene_Cam.activeSelf);
        Time.Run(8);
        Assert.True(next.Levels[3].activeSelf);

        next.Restart();
        Assert.NotSame(next, LevelManage.instnce);
        Assert.Equal(4, PlayerPrefs.GetInt("LevelNo"));
        Assert.True(LevelManage.instnce.L4_cutscene_Cam.activeSelf);

        // Pausing for 2 s freezes time, so MainMenu is checked for setting the time scale back to
        // 1.
        LevelManage.instnce.Pause();
        Time.Run(2);
        LevelManage.instnce.MainMenu();
        // No builder is registered for Main_Menu, so LoadScene leaves the scene empty and no
        // LevelManage is found.
        Assert.Equal("Main_Menu", SceneManager.GetActiveScene().name);
        Assert.Null(UnityEngine.Object.FindObjectOfType<LevelManage>());
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Next_OnLevelTenGoesBackToOne()
    {
        // Play(10, 0) runs no frame before Next, and level 10 wraps to level 1.
        Play(10, 0).Next();
        Assert.Equal(1, PlayerPrefs.GetInt("LevelNo"));
        Assert.True(LevelManage.instnce.L1_cutscene_Cam.activeSelf);
    }

    [Fact]
    public void LevelOutsideOneToTen_ActivatesNoLevelAndNoCamera()
    {
        LevelManage lm = Play(11, 20);
        Assert.DoesNotContain(lm.Levels, l => l.activeSelf);
        // Every LevelManage field whose name ends in cam, in any case, counts as a camera object,
        // which covers the cutscene cameras, L7_PlaneCam and Rcccam.
        Assert.DoesNotContain(typeof(LevelManage).GetFields().Where(f => f.Name.ToLower().EndsWith("cam")),
            f => ((GameObject)f.GetValue(lm)).activeSelf);
    }

    [Fact]
    public void AmbSoundOn_TurnsTheLightsOffThenOnAgain()
    {
        LevelManage lm = Play(1, 9);
        // After 9 s the lights flash and the siren plays. Each AmbSoundOn flips all three
        // together.
        Assert.Equal((true, true, true), Lights(lm));
        lm.AmbSoundOn();
        Assert.Equal((false, false, false), Lights(lm));
        lm.AmbSoundOn();
        Assert.Equal((true, true, true), Lights(lm));
    }

    [Fact]
    public void ShowBaoxiang_ShowsTheChestOpened()
    {
        LevelManage lm = Play(1, 9);
        lm.ShowBaoxiang();
        OpenBaoxiang chest = lm.baoxiang.GetComponent<OpenBaoxiang>();
        Assert.True(lm.baoxiang.activeSelf);
        Assert.True(chest.openBaoxiang.activeSelf);
        Assert.False(chest.closeBaoxiang.activeSelf);
    }
}
