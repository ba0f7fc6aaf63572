using UnityEngine;

/// <summary>
/// Only the base window behaviour applies.
/// </summary>
public class HKUIGameSetting_PushSettingWindow :HKUIWindowBase
{
	// Use this for initialization
	void Start ()
	{
	   
	}
	
	// Update is called once per frame
	void Update ()
	{
	    
	}
}
