using UnityEngine;


/// <summary>
/// Has no behaviour of its own; Start and Update are empty.
/// </summary>
public class HKStsCamera : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
