/*
 * Unity component storing an integer gear id, which defaults to -1.
 */
using UnityEngine;

public class HKGearConfig : MonoBehaviour
{
 	public int gearId = -1;	
}
