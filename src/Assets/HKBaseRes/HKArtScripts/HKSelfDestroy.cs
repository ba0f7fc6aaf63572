using UnityEngine;

namespace Assets.HKBaseRes.HKArtScripts
{
public class HKSelfDestroy : MonoBehaviour 
{
	/// <summary>
	/// New components get 2 until it is set in the Inspector.
	/// </summary>
	public float destroyTime = 2; 
	// Use this for initialization
	void Start ()
	{
	
	}
	// Update is called once per frame
	void Update ()
	 {
	    
	
	 }

}

}
