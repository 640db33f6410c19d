/*
 * Keeps an on-screen log of timed, colored messages. Log appends an entry with an expiry time, and
 * the tagged UpdateLog rewrites the first entry carrying a tag; both redraw at once. While the
 * window is shown, the text is also rebuilt every second. The static entry points always write to
 * the Unity console, and forward to the window singleton only when deployment settings enable it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

internal class LogMessage
{
    public string msg;
    public uint color;
    public int tag;
    public float time;
}

public class DebugWindow : ELWindow<DebugWindow>
{
	public Text logText;
	public int maxLines;

    List<LogMessage> logList = new List<LogMessage>();

    public void ShowWindow()
    {
        base.ShowWindow();
		Log("Log Started.");

		InvokeRepeating("UpdateLog", 0f, 1f);
	}

	public void HideWindow()
	{
        base.HideWindow();
		CancelInvoke();
	}

	void UpdateLog()
	{
        string txt = string.Empty;

        // Only the newest maxLines entries are drawn: with 20 entries and maxLines 5, start is 15.
        int start = Math.Max(0, logList.Count - maxLines);
        for(var i = start; i < logList.Count; i ++)
        {
            var msg = logList[i];
            if(msg.time > Time.realtimeSinceStartup)
            {
                // The x8 format pads the color to eight hex digits, so 0xff_ff_ff_ff becomes
                // ffffffff inside the rich-text tag.
                txt += "<color=#" + msg.color.ToString("x8") + ">" + msg.msg + "</color>\n";
            }
        }

        // Expired entries are dropped after drawing, so old messages don't pile up in the list.
        logList.RemoveAll(lm => lm.time < Time.realtimeSinceStartup);
        logText.text = txt;
	}

    void Log(string msg, float time_s = 15f, uint color = 0xff_ff_ff_ff, int tag = -1)
    {
        // A time_s of zero or less stores float.MaxValue, which keeps the message until the tagged
        // UpdateLog gives it a real expiry.
        var logMsg = new LogMessage()
        {
            msg = " " + msg,
            time = time_s > 0 ? Time.realtimeSinceStartup + time_s : float.MaxValue,
            tag = tag,
            color = color
        };

        logList.Add(logMsg);

        UpdateLog();
    }

    void UpdateLog(int tag, string msg, float time_s = 0f)
    {
        // Only the first message with the tag is changed; once it has expired there is none.
        var logMsg = logList.Find(item => item.tag == tag);
        if(logMsg != null)
        {
            logMsg.msg = " " + msg;
            if(time_s > 0)
            {
                logMsg.time = Time.realtimeSinceStartup + time_s;
            }
        }

        UpdateLog();
    }

    public static void StaticLog(string msg, float time_s = 15f, uint color = 0xff_ff_ff_ff, int tag = -1)
    {
        Debug.Log(msg);
        if (ELSingleton<ApplicationSettings>.Instance.deploymentSettings.debugWindow)
        {
            ELSingleton<DebugWindow>.Instance.Log(msg, time_s, color, tag);
        }
    }

    public static void StaticUpdateLog(int tag, string msg, float time_s = 0f)
    {
        Debug.Log(msg);
        if (ELSingleton<ApplicationSettings>.Instance.deploymentSettings.debugWindow)
        {
            ELSingleton<DebugWindow>.Instance.UpdateLog(tag, msg, time_s);
        }
    }
}
