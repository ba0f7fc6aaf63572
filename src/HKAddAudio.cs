/*
 * Empty MonoBehaviour whose Start and Update callbacks do nothing.
 */
using UnityEngine;

public class HKAddAudio : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
	
	}
}
