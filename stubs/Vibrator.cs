// Stand-in for the phone's vibrator (an Android plug-in): nothing here can vibrate, so each
// vibration and each stop is written to the log.
using UnityEngine;

public static class Vibrator
{
    public static void Vibrate(long milliseconds)
    {
        Debug.Log("Vibrator: vibrate " + milliseconds + " ms");
    }

    public static void Vibrate(long[] pattern, bool repeat)
    {
        Debug.Log("Vibrator: vibrate pattern " + string.Join(" ", pattern) + (repeat ? ", repeating" : string.Empty));
    }

    public static void StopVibrate()
    {
        Debug.Log("Vibrator: stop");
    }
}
