/*
 * Shows a countdown label. Begin stores the total seconds and the start time, and Update refreshes
 * the label every fifth frame. ParseTime returns an expired text for zero or less, otherwise the
 * two largest non-zero units among days, hours and minutes, or a less-than-a-minute text.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKSimpleTicks : MonoBehaviour {

    public UILabel label;
    public int time;

    private double time_total;
    private double time_last;
    private string prefix = string.Empty;

    void Update() {
        if(Time.frameCount % 5 == 0) {
            Tick();
        }
    }

    public void Begin(double totalTime, string _prefix = "") {
        prefix = _prefix;
        time_total = totalTime;
        time_last = Time.time;
        Tick();
    }

    public void Tick() {
        double interval = Time.time - time_last;
        // Remaining time is the total minus the seconds passed since Begin.
        label.text = prefix + ParseTime(time_total - interval);
    }

    public string ParseTime(double _time) {
        double time = _time;

        if(_time <= 0) {
            return "过期";
        }

        // Example: 90061 s gives day 1, hour 1 and minute 1.
        int day = (int)(time / (24 * 60 * 60));
        int hour = (int)(time % (24 * 60 * 60) / (60 * 60));
        int minute = (int)(time % (60 * 60) / (60));

        List<string> times = new List<string>();
        if(day != 0) {
            times.Add(day + "天");
        }
        if(hour != 0) {
            times.Add(hour + "小时");
        }
        if(minute != 0) {
            times.Add(minute + "分钟");
        }

        if(times.Count == 0) {
            times.Add("少于1分钟");
        }

        string tempString = string.Empty;

        for(int i = 0; i < times.Count; i++) {
            tempString += times[i];
            // Stops after the second unit, so 90061 s shows only days and hours.
            if(i == 1) {
                break;
            }
        }

        return string.Empty + tempString;
    }
}
