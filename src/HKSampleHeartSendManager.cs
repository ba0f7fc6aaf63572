using UnityEngine;

/// <summary>
/// Sends a heartbeat packet at most once every sendHeartInterval seconds while enabled.
/// </summary>
public class HKSampleHeartSendManager : HKSingletonMonoBehaviour<HKSampleHeartSendManager>
{
    private bool isSendHeartMessage;

    private float sendHeartInterval = 5f;

    /// <summary>
    /// Set from Time.time when the field is initialised, so the first packet waits a full interval
    /// after the object is created.
    /// </summary>
    private float lastSendTime = Time.time;

    private int maxSend;

    private int maxRec;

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
