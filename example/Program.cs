/*
 * Drives the Gameplay scene from command-line arguments. After the level and colour, each step is
 * either a number of seconds handed to Time.Run, or a word that plays a contact through
 * GameplayScene or calls the LevelManage method of that name by reflection. One line of state is
 * printed after setup and after each step. Missing or unparsable level and colour, an unknown
 * word, or any word step once no LevelManage is active ends the run with the usage text and exit
 * code 2; otherwise the result is 0.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the Gameplay scene from the command line: the level and colour, then steps, each a
/// number of seconds to run, a LevelManage button, crash or refill. Prints the state after each.
/// </summary>
static class Program
{
    /// <summary>
    /// Each entry must be a public parameterless LevelManage method, since the step text goes to
    /// GetMethod and is invoked with no arguments.
    /// </summary>
    static readonly string[] buttons =
    {
        "Pause", "Resume", "Objective_Show", "Objective_Hide", "onComplete", "Later", "Next", "Restart", "MainMenu",
        "AfterTimerWatchVideo", "AfterHealthWatchVideo", "OkButtonNoVideoAvailable", "AmbSoundOn", "ShowBaoxiang",
    };

    static int Main(string[] args)
    {
        // Both numbers must parse, but no range is checked; the tests expect a level outside 1 to
        // 10 to activate no level.
        if (args.Length < 2 || !int.TryParse(args[0], out int level) || !int.TryParse(args[1], out int color))
        {
            return Usage();
        }
        GameplayScene.Load(level, color);
        PrintState("setup");
        foreach (string step in args.Skip(2))
        {
            // Looked up again for each step, because Next, Restart and MainMenu replace or clear
            // the scene. After MainMenu it is null, and only second counts are still accepted.
            LevelManage lm = UnityEngine.Object.FindObjectOfType<LevelManage>();
            // Numbers are tried first and in the invariant culture, so 1.5 parses the same
            // everywhere. A negative count runs no frames, since the frame limit in Run is then
            // below zero.
            if (float.TryParse(step, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                Time.Run(seconds);
            }
            else if (lm != null && step == "crash")
            {
                GameplayScene.Crash();
            }
            else if (lm != null && step == "refill")
            {
                GameplayScene.Refill();
            }
            else if (lm != null && buttons.Contains(step))
            {
                typeof(LevelManage).GetMethod(step).Invoke(lm, null);
            }
            else
            {
                return Usage();
            }
            PrintState(step);
        }
        return 0;
    }

    static int Usage()
    {
        Console.Error.WriteLine("usage: LEVEL COLOUR [SECONDS | crash | refill | " + string.Join(" | ", buttons) + "]...");
        return 2;
    }

    static void PrintState(string step)
    {
        // PlayerPrefs.GetInt gives 0 for a key never set.
        string line = $"{step}: scene {SceneManager.GetActiveScene().name}, LevelNo {PlayerPrefs.GetInt("LevelNo")}, time scale {Time.timeScale}";
        LevelManage lm = UnityEngine.Object.FindObjectOfType<LevelManage>();
        if (lm != null)
        {
            // Only an active level object is found, so this is none while no level is on.
            GameObject level = GameObject.FindGameObjectWithTag("LevelL");
            Timer timer = level?.GetComponent<Timer>();
            // GetComponent works on the inactive chest, so its child panels can be listed before
            // it is shown.
            OpenBaoxiang chest = lm.baoxiang.GetComponent<OpenBaoxiang>();
            GameObject[] panels =
            {
                lm.RewardedTimerVideoDialogue, lm.RewardedHealthVideoDialogue, lm.NoVideoAvailableDialogue, lm.Pause_Dialouge_Box,
                lm.LevelCompleteDialouge, lm.Rate_us_Dialouge, lm.Level_Field, lm.UI_Hide, lm.ObjectiveShow, lm.ObjectiveHide_Btn,
                lm.baoxiang, chest.closeBaoxiang, chest.openBaoxiang,
            };
            // The colour comes from the first renderer only. Panels are filtered by
            // activeInHierarchy, so the chest's children count only while baoxiang itself is
            // shown.
            line += $", level {level?.name ?? "none"}, objective \"{lm.messageText.text}\", ambulance at {lm.Ambulance.transform.position}"
                + $", colour {lm.gamObject.GetComponentsInChildren<MeshRenderer>()[0].material.mainTexture.name}"
                + $", fuel {lm.Canvas.GetComponent<Image_Timer>().Fuel_Filler.fillAmount:0.000}"
                + $", health {lm.Ambulance.GetComponent<Ambulance>().HealthBar.fillAmount:0.0}"
                + $", timer {(timer == null ? "none" : $"{timer.Minutes}:{timer.Seconds:00} {(timer.enabled ? "on" : "off")}")}"
                + $", open [{string.Join(" ", panels.Where(p => p.activeInHierarchy).Select(p => p.name))}]"
                + $", lights {(lm.AmbulanceSoundon.GetComponent<PoliceLights>().activeLight ? "on" : "off")}";
        }
        Console.WriteLine(line + $", UnlockLevels {PlayerPrefs.GetInt("UnlockLevels")}");
    }
}
