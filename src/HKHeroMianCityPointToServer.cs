/*
 * Sends the hero's main-city position to the server on a repeating timer. Start looks up the
 * HKHeroL and starts a call every 2 seconds after a 2-second delay. Each tick sends only when the
 * hero is alive, is in the main city and has moved more than 2 units from the last point sent.
 */
using UnityEngine;

/// <summary>
/// 自动向服务器发送指令
/// </summary>
public class HKHeroMianCityPointToServer : MonoBehaviour
{
    public static float SEND_POINT_INTERVAL = 2f;

    private Vector3 lastpoint;

    private HKHeroL ower;

    // Use this for initialization
    void Start()
    {
        ower = this.gameObject.GetComponent<HKHeroL>();
        startSendPoint();
    }


    public void stopSendPoint()
    {
        CancelInvoke("sendPoint");
    }

    public void startSendPoint()
    {
        InvokeRepeating("sendPoint", SEND_POINT_INTERVAL, SEND_POINT_INTERVAL);
        lastpoint = this.gameObject.transform.position;
    }

    private void sendPoint()
    {
        if (ower == null || ower.IsDead())
        {
            return;
        }
        if (!CommonTools.IsInMainCity())
        {
            return;
        }
        Vector3 point = this.gameObject.transform.position;
        if (lastpoint.x == point.x && lastpoint.z == point.z)
        {
            return;
        }
        if (Vector3.Distance(lastpoint, point) > 2)
        {
            HKRequestManager.getInstance().reqMianCityPointInfo(point);
            // The baseline moves only when a point is sent, so small steps add up: from (0,0,0), a
            // first move of 1.5 units sends nothing, and a second move to 3 units sends.
            lastpoint = point;
        }
    }
}
