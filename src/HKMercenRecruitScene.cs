/*
 * Holds two inspector-assigned GameObject lists and has empty Start and Update methods.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKMercenRecruitScene : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }

    public List<GameObject> animatorList;

    public List<GameObject> executeEffectList;
}
