using UnityEngine;

/// <summary>
/// Unity lifecycle methods with empty bodies.
/// </summary>
public class HKPlotSetting : MonoBehaviour
{
    #region Unity

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    #endregion
}
