/*
 * Turns an elapsed time into a short relative-age label, such as minutes, hours or days ago, and
 * keeps a label showing it. SetTime stores a DateTime and Update re-formats it every 60th frame,
 * so the label ages while it is shown. Both public ParseTime overloads go through ParseStr, which
 * reads the static noColor flag; the DateTime overload writes that flag, so it is shared by every
 * instance and by later calls.
 */
using System;
using UnityEngine;

public class HKChatCutLine : MonoBehaviour
{
	public UILabel m_timeLabel;

	public DateTime dt;
	/// <summary>
	/// Shared by all instances: set by each DateTime ParseTime call and read by ParseStr, including
	/// calls through the float overload.
	/// </summary>
	static bool noColor = false;
	private void Start()
	{
		
	}

	private void Update()
	{
		// Refreshes about once every 60 frames instead of every frame.
		if (Time.frameCount % 60 == 0)
		{
			m_timeLabel.text = ParseTime(dt, noColor);
		}
	}

	public void SetTime(DateTime oldTime)
	{
		dt = oldTime;
		m_timeLabel.text = ParseTime(dt, noColor);
	}

	public static string ParseTime(float _date)
	{
		// Measures the gap against Time.time, so the float argument must be on the same clock.
		float tempTime = Time.time;
		float outTime = tempTime - _date;

		return ParseStr(tempTime - _date);
	}

	public static string ParseTime(DateTime oldTime, bool _noColor = false)
	{
		noColor = _noColor;
		DateTime nowTime = DateTime.Now;
		// Seconds from oldTime to now, e.g. 3700 seconds gives 1 hour and 5,000,000 seconds gives
		// 1 month.
		return ParseStr((float)(nowTime - oldTime).TotalSeconds);
	}

	private static string ParseStr(float tempRef)
	{
		string timeStr = string.Empty;
		if (noColor)
		{
			// Under 2 minutes both bands show 1 minute; from the hour band up, counts come from
			// whole-unit floor division.
			if (tempRef < 60)
			{
				timeStr = string.Format("{0}分钟内", 1);
			}
			else if (tempRef < 2 * 60)
			{
				timeStr = string.Format("{0}分钟前", 1);
			}
			else if (tempRef < 1 * 60 * 60)
			{
				timeStr = string.Format("{0}分钟前", Mathf.FloorToInt(tempRef / (60)));
			}
			else if (tempRef < 1 * 60 * 60 * 24)
			{
				timeStr = string.Format("{0}小时前", Mathf.FloorToInt(tempRef / (60 * 60)));
			}
			else if (tempRef < 2 * 60 * 60 * 24)
			{
				timeStr = "昨天";
			}
			else if (tempRef < 1 * 60 * 60 * 24 * 30)
			{
				timeStr = Mathf.FloorToInt(tempRef / (60 * 60 * 24)) + "天前";
			}
			else if (tempRef < 12 * 60 * 60 * 24 * 30)
			{
				// Months are counted as 30 days, and past 360 days years are counted as 365 days.
				timeStr = Mathf.FloorToInt(tempRef / (60 * 60 * 24 * 30)) + "月前";
			}
			else
			{
				timeStr = Mathf.FloorToInt(tempRef / (60 * 60 * 24 * 365)) + "年前";
			}
		}
		else
		{
			if (tempRef < 60)
			{
				// The coloured form wraps only the minute and hour counts in a colour tag; the
				// other bands match the plain form.
				timeStr = string.Format("{0}分钟内", "[2fdcd6]1[-]");
			}
			else if (tempRef < 2 * 60)
			{
				timeStr = string.Format("{0}分钟前", "[2fdcd6]1[-]");
			}
			else if (tempRef < 1 * 60 * 60)
			{
				timeStr = string.Format("{0}分钟前", "[2fdcd6]" + Mathf.FloorToInt(tempRef / (60)) + "[-]");
			}
			else if (tempRef < 1 * 60 * 60 * 24)
			{
				timeStr = string.Format("{0}小时前", "[2fdcd6]" + Mathf.FloorToInt(tempRef / (60 * 60)) + "[-]");
			}
			else if (tempRef < 2 * 60 * 60 * 24)
			{
				timeStr = "昨天";
			}
			else if (tempRef < 1 * 60 * 60 * 24 * 30)
			{
				timeStr = Mathf.FloorToInt(tempRef / (60 * 60 * 24)) + "天前";
			}
			else if (tempRef < 12 * 60 * 60 * 24 * 30)
			{
				timeStr = Mathf.FloorToInt(tempRef / (60 * 60 * 24 * 30)) + "月前";
			}
			else
			{
				timeStr = Mathf.FloorToInt(tempRef / (60 * 60 * 24 * 365)) + "年前";
			}
		}
		return timeStr;
	}
}
