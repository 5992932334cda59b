/*
 * Formats seconds as minutes and zero-padded seconds with two decimals, so 125.5 becomes
 * "2:05.50".
 */
using UnityEngine;

public class Convert  {

	public static string FloatTimeToStringTime(float time)
    {
        int minutes = 0;
        float seconds = 0;

        minutes = Mathf.FloorToInt(time / 60);
        seconds = time % 60;

        return string.Format("{0}:{1}", minutes, seconds.ToString("00.00"));
    }
}
