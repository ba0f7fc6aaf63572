using UnityEngine;

// Main script of the ragdoll dismount: each HKRagdollPartScript that points at it adds its
// collision score here and spawns a copy of the score text template
public class HKStairDismount : MonoBehaviour
{
  // Total score of all ragdoll part collisions
  public int score;

  // Object with a TextMesh, cloned to show each collision's score
  public GameObject scoreTextTemplate;
}
