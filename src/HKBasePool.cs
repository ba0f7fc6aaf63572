using UnityEngine;


/// <summary>
/// No pooling logic lives here; Start and Update are empty.
/// </summary>
public class HKBasePool : MonoBehaviour
{
    public HKBasePool()
    {
    }
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}
}
