using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts up while visible and shows the elapsed time as MM:SS, or HH:MM:SS once an hour has
/// passed.
/// </summary>
public class SimpleStatsTimer : MonoBehaviour
{
    public Text timeText;

    //time value
    //float in unit of seconds
    public float time;
    private int seconds;
    private int minutes;
    private int hours;

    //zatrzymuje odliczanie co jakos konczy sie kolizja
    public bool pauzujCzas;

    private void OnEnable()
    {
        // Restarts from zero every time the object is enabled.
        time = 0.0f;
        hours = minutes = seconds = 0;
        timeText.text = "00:00";
    }

    //calculate time based on deltaTime, inform about minutes, seconds or hours change
    private void Update()
    {
        if (pauzujCzas == false)
        {
            time += Time.deltaTime;
            // Adds at most one second per frame, once the real time is more than a second ahead of
            // the shown one. For example, at time 3.2 with 00:02 shown, the difference is 1.2, so
            // it shows 00:03.
            if (time - (hours * 3600 + minutes * 60 + seconds) > 1.0f)
            {
                seconds++;
                if (seconds >= 60)
                {
                    seconds -= 60;
                    minutes++;
                    if (minutes >= 60)
                    {
                        minutes -= 60;
                        hours++;
                        if (hours >= 24)
                        {
                            hours -= 24;
                        }
                    }
                }
                UpdateTime();
            }
        }
    }

    /// <summary>
    /// Hours appear only when non-zero: 01:02:03 versus 02:03.
    /// </summary>
    private void UpdateTime()
    {
        if (hours > 0)
        {
            timeText.text = hours.ToString("00") + ":" + minutes.ToString("00") + ":" + seconds.ToString("00");
        }
        else
        {
            timeText.text = minutes.ToString("00") + ":" + seconds.ToString("00");
        }
    }
}
