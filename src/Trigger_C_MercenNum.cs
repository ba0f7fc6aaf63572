using UnityEngine;

/// <summary>
/// 雇佣兵存活数量
/// </summary>
public class Trigger_C_MercenNum : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
