/// <summary>
/// One timer of timerManager: it calls back after delay seconds, then every interval seconds when
/// interval is above 0.
/// </summary>
public class Timer
{
    public delegate void TimerCallback(int id, object obj);

    public int id;
    public float delay;
    public float interval;
    public float time;
    public TimerCallback callback;
    public object obj;
}
