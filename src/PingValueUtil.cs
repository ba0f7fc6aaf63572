/*
 * Singleton that measures request round-trip time in DateTime.UtcNow ticks. setSendTime records a
 * send and zeroes reviceTime to mark a reply as outstanding, and setReviceTime records the reply.
 * getPingValue reports the finished round trip or, while a reply is outstanding, the time elapsed
 * so far. start and stop reset all counters.
 */
using System;
using UnityEngine;

public class PingValueUtil
{
    public static int SendIntervalTime = 1000;

    public static int InterValTime = PingValueUtil.SendIntervalTime * 10;

    private long lastSendTime;

    private long reviceTime;

    private long pingValue;

    private int sendNum;

    private int reviceNum;

    private bool init;

    private bool isStop;

    private static readonly PingValueUtil singleton = new PingValueUtil();

    public static PingValueUtil Instance
    {
        get
        {
            return PingValueUtil.singleton;
        }
    }

    private PingValueUtil()
    {
        // Non-zero so that, before any send, isNeedSend can pass and getPingValue reads (1 - 0) /
        // 10000 = 0.
        this.reviceTime = 1L;
    }

    public HKNetCore.HKMessageBean getPingNetPackget()
    {
        HKNetCore.HKMessageBean hkmessageBean = HKNetCore.HKMessageBean.Instance(102000);
        hkmessageBean.add(102000);
        return hkmessageBean;
    }

    public void start()
    {
        this.initValue();
        HKStackTraceDebugUtil.printStackTrace();
        this.init = true;
    }

    private void initValue()
    {
        this.lastSendTime = 0L;
        this.reviceTime = 1L;
        this.pingValue = 0L;
        this.sendNum = 0;
        this.reviceNum = 0;
    }

    public bool isStart()
    {
        return this.init;
    }

    public void stop()
    {
        HKStackTraceDebugUtil.printStackTrace();
        this.lastSendTime = 0L;
        this.reviceTime = 1L;
        this.pingValue = 0L;
        this.sendNum = 0;
        this.reviceNum = 0;
        this.init = false;
    }

    public void setSendTime(long time)
    {
        lock (this)
        {
            this.lastSendTime = time;
            this.reviceTime = 0L;
        }
        this.sendNum++;
    }

    public void setReviceTime(long time)
    {
        lock (this)
        {
            this.reviceTime = time;
        }
        this.reviceNum++;
    }

    public bool isNeedSend()
    {
        // True only after start, once the tick gap since the last send exceeds InterValTime (10000
        // with the defaults) and no reply is outstanding.
        return this.init && (DateTime.UtcNow.Ticks - this.lastSendTime > (long)PingValueUtil.InterValTime && this.reviceTime != 0L);
    }

    public double getPingValue()
    {
        if (this.reviceTime != 0L)
        {
            this.pingValue = this.reviceTime - this.lastSendTime;
        }
        else
        {
            this.pingValue = DateTime.UtcNow.Ticks - this.lastSendTime;
        }
        // A tick is 100 ns, so dividing by 10000 gives milliseconds. Integer division drops the
        // remainder, so 25,000,000 ticks give 2500.
        return (double)(this.pingValue / 10000L);
    }

    public int getDifferenceValue()
    {
        return this.sendNum - this.reviceNum;
    }
}
