using UnityEngine;

/// <summary>
/// Has only the mask reference and no behaviour of its own.
/// </summary>
public class HKSignInMroeRewardUI : MonoBehaviour {


    public UISprite maskSp;
    
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update () {
	
	}
}
