using UnityEngine;

// Performs functions related to the ragdoll state
public class HKRagdollScript : MonoBehaviour
{
  // Sets the ragdoll kinematic state to the parameter boolean value
  void SetKinematic(bool newValue)
  {
    { // Get components in all children
      Rigidbody[] bodies = GetComponentsInChildren<Rigidbody>();

      // Iterate among all ragdoll game objects
      foreach (Rigidbody rigidbody in bodies)
      {
        rigidbody.isKinematic = newValue;
      }
    }
  }

  void Start()
  {
    // Sets the ragdoll kinematic state to true
    SetKinematic(true);
  }

  void Update()
  {
    // Sets the ragdoll kinematic state to false when the space bar is pressed
    if (Input.GetKeyDown(KeyCode.Space))
    {
      // Bodies stay kinematic from Start until Space, so only the Animator moves them before then.
      SetKinematic(false);
      // Disabled so it no longer overrides the bodies now driven by physics.
      GetComponent<Animator>().enabled = false;
    }
  }
}
