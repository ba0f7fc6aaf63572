using UnityEngine;

/// <summary>
/// Sends a heartbeat packet at most once every sendHeartInterval seconds while enabled.
/// </summary>
public class HKSampleHeartSendManager : HKSingletonMonoBehaviour<HKSampleHeartSendManager>
{
    private bool isSendHeartMessage;

    private float sendHeartInterval = 5f;

    /// <summary>
    /// Set from Time.time in Start, so the first packet waits a full interval
    /// after the object starts.
    /// </summary>
    private float lastSendTime;

    private int maxSend;

    private int maxRec;

    private void Start()
    {
        this.lastSendTime = Time.time;
    }

    private void Update()
    {
        if (!this.isSendHeartMessage)
        {
            return;
        }
        if (Time.time - this.lastSendTime > this.sendHeartInterval)
        {
            HKRequestManager.getInstance().sendHertPackage();
            this.lastSendTime = Time.time;
        }
    }

    public void StartSendHeart()
    {
        this.isSendHeartMessage = true;
    }

    public void StopSendHeart()
    {
        this.isSendHeartMessage = false;
    }
}
