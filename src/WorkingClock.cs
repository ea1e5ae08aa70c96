/*
 * Sets the three hand transforms from the hour, minute and second fields, then advances the time
 * by one second every second of scaled time. Carries go from seconds to minutes to hours, and the
 * hour wraps from 12 back to 1.
 */
using UnityEngine;
using System.Collections;

public class WorkingClock : MonoBehaviour {

    public Transform hourHand;
    public Transform minuteHand;
    public Transform secondHand;

    public int hour;
    public int minute;
    public int second;

    // Use this for initialization
    void Start ()
    {
	    UpdateClock();
        StartCoroutine(ClockAnimation());
	}

    void UpdateClock()
    {
        // Rotation is 30° per hour plus 0.5° per minute for the hour hand, 6° per minute plus 0.1°
        // per second for the minute hand, and 6° per second for the second hand. For example,
        // 3:30:00 puts the hour hand at 105°.
        hourHand.eulerAngles = new Vector3(30 * (hour % 12) + 0.5f * (minute % 60), 180, 0);
        minuteHand.eulerAngles = new Vector3(6 * (minute % 60) + 0.1f * (second % 60), 180, 0);
        secondHand.eulerAngles = new Vector3(6 * (second % 60), 180, 0);
    }

	IEnumerator ClockAnimation()
    {
        while (true)
        {
            this.second++;
            // The carries are taken before the modulo. For example, 12:59:59 becomes 12:59:60,
            // then 12:60:60, then 13:60:60, and the lines below turn that into 1:00:00.
            this.minute += (second/60);
            this.hour += (minute/60);

            this.second = second % 60;
            this.minute = minute % 60;

            if (this.hour == 13)
                this.hour = 1;

            UpdateClock();

            yield return new WaitForSeconds(1);
        }   
    }
}
