/*
 * Waiting window holding one label; enabling it runs no code.
 */
using UnityEngine;

public class HKCommonWaitingWindow : HKUIWindowBase
{
    public UILabel lable;

    void OnEnable()
    {
    }
}
