/*
 * A server group list entry that stores its id and name and shows the name as an NGUI color-tagged
 * label.
 */
using UnityEngine;

public class HKSelectGroupServerItem : MonoBehaviour
{

    public int serverId;
    public UILabel labelGroupName;

    [HideInInspector]
    public string serverName;
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetData (int _serverId, string _serverName)
    {
        serverName = _serverName;
        serverId = _serverId;
        SetServerNameLabel (false);  
    }
        
    public void SetServerNameLabel(bool isSelected)
    {
        // The color code comes first, so an unselected "S1" becomes "[c7e8ef]S1[-]".
        labelGroupName.text = string.Format("[{1}]{0}[-]", serverName, isSelected ? "2fdcd6" : "c7e8ef");
    }
}
