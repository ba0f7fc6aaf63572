/*
 * A server list entry that stores the server id and its info object, and shows the server name and
 * a state sprite whose name the caller passes in through spriteStateName.
 */
using UnityEngine;

public class HKSelectServerItem : MonoBehaviour
{

    public int serverId;
    public UILabel labelGroupName;
    public UISprite spriteState;

    public HKServerInfo currServerInfo;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetData (int _serverId, string _serverName, string spriteStateName, HKServerInfo serverInfo)
    {
        serverId = _serverId;
        labelGroupName.text = _serverName;
        spriteState.spriteName = spriteStateName;
        currServerInfo = serverInfo;
    }
}
