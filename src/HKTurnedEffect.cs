/*
 * Empty marker component that HKClothManager attaches to glow effects so that RemoveTurnedEffect
 * can find them.
 */
using UnityEngine;

public class HKTurnedEffect : MonoBehaviour
{
}
