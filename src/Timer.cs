using UnityEngine;

/// <summary>
/// The level's countdown, on each level object. Counts down one second per second of game time;
/// at 0:00 it asks LevelManage for the time dialog, which disables it.
/// </summary>
public class Timer : MonoBehaviour
{
    public int Minutes, Seconds;
    int startMinutes, startSeconds;
    float elapsed;

    void Start()
    {
        startMinutes = Minutes;
        startSeconds = Seconds;
    }

    void Update()
    {
        if (Minutes == 0 && Seconds == 0)
        {
            return;
        }
        elapsed += Time.deltaTime;
        if (elapsed < 1f)
        {
            return;
        }
        elapsed -= 1f;
        if (Seconds == 0)
        {
            Minutes--;
            Seconds = 59;
        }
        else
        {
            Seconds--;
        }
        if (Minutes == 0 && Seconds == 0)
        {
            LevelManage.instnce.RewardedVideoDialogueShow("Time");
        }
    }

    /// <summary>
    /// Puts back the time the level started with.
    /// </summary>
    public void revive()
    {
        Minutes = startMinutes;
        Seconds = startSeconds;
    }
}
