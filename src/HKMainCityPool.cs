/*
 * Empty singleton component. It adds nothing to the members it inherits from
 * HKSingletonMonoBehaviour.
 */
using UnityEngine;

public class HKMainCityPool : HKSingletonMonoBehaviour<HKMainCityPool>
{
}
