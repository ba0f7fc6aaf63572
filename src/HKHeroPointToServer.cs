/*
 * Keeps a send-enabled flag and a last-point baseline for position sync at a 0.25-second interval.
 * Turning the flag on through IsSendPoint resets the baseline to the current position.
 */
using UnityEngine;

/// <summary>
/// 自动向服务器发送指令
/// </summary>
public class HKHeroPointToServer : MonoBehaviour
{
    public static float SEND_POINT_INTERVAL = 0.25f;


    private Vector3 lasepoint;

    private HKHeroL ower;

    private bool _isSendPoint = true;
    /// <summary>
    /// 同步频率信号接收标志
    /// </summary>
    public bool IsSendPoint
    {
        get { return _isSendPoint; }
        set
        {
            _isSendPoint = value;
            
            if (_isSendPoint)
            {
                lasepoint = this.gameObject.transform.position;
            }

        }
    }

    // Use this for initialization
    void Start()
    {
        ower = this.gameObject.GetComponent<HKHeroL>();
    }


    public void stopSendPoint()
    {
        // Sets the field directly, so the setter does not run, and cancels every pending sendPoint
        // invocation on this component.
        _isSendPoint = false;
        CancelInvoke("sendPoint");
    }

    public void startSendPoint()
    {
    }

	private void sendPoint()
    {
     
    }

    public void idleSendPoint()
	{
	}
}
