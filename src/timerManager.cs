/*
 * Runs delayed and repeating callbacks from one lazily created object that is kept across scene
 * loads. addTimer stores a Timer and returns its id, and cancelTimer removes it by that id. Each
 * frame, Update advances every timer by deltaTime and calls it back once its time reaches its
 * delay.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Frame-time timers. Ids start at 1, so 0 can stand for "no timer".
/// </summary>
public class timerManager : MonoBehaviour
{
    private static timerManager instance;
    private List<Timer> timers = new List<Timer>();
    private int lastId;

    public static timerManager GetInstance()
    {
        if (instance == null)
        {
            GameObject obj = new GameObject();
            obj.name = "timerManager";
            DontDestroyOnLoad(obj);
            instance = obj.AddComponent(typeof(timerManager)) as timerManager;
        }
        return instance;
    }

    public int addTimer(float delay, Timer.TimerCallback callback, object obj = null)
    {
        return addTimer(delay, 0, callback, obj);
    }

    public int addTimer(float delay, float interval, Timer.TimerCallback callback, object obj = null)
    {
        lastId++;
        Timer timer = new Timer();
        timer.id = lastId;
        timer.delay = delay;
        timer.interval = interval;
        timer.callback = callback;
        timer.obj = obj;
        timers.Add(timer);
        return timer.id;
    }

    public void cancelTimer(int id)
    {
        timers.RemoveAll(t => t.id == id);
    }

    void Update()
    {
        // Iterates a copy so that callbacks can add or cancel timers; the Contains check skips a
        // timer cancelled earlier in this pass.
        foreach (Timer timer in timers.ToArray())
        {
            if (!timers.Contains(timer))
            {
                continue;
            }
            timer.time += Time.deltaTime;
            if (timer.time < timer.delay)
            {
                continue;
            }
            // A one-shot timer is removed before its callback, so a callback that throws is not
            // called again.
            if (timer.interval > 0)
            {
                // Subtracting the interval keeps the overshoot. With delay 2 and interval 0.5, the
                // first call comes at 2 seconds, time drops to about 1.5, and the timer fires
                // again every 0.5 seconds.
                timer.time -= timer.interval;
            }
            else
            {
                timers.Remove(timer);
            }
            timer.callback(timer.id, timer.obj);
        }
    }
}
