using UnityEngine;

// Performs the target ragdoll behaviour
// This is applied to each of the ragdoll's rigidbodies to pick up their collisions
public class HKRagdollPartScript : MonoBehaviour
{
  void Start()
  {
  }

  void OnCollisionEnter(Collision collision)
  {
    { // Only collide with rigidbodies that are NOT a part of the target ragdoll!
      // Differing root transforms skip hits between parts of the same ragdoll hierarchy.
      if (transform.root != collision.transform.root)
      {
        // Magnitude of the collision force at a minimum threshold
        if (collision.relativeVelocity.magnitude > 4)
        {
          // Prints the message for debugging purposes and moves on
          int score = 100*Mathf.RoundToInt(collision.relativeVelocity.magnitude);
          // Score is 100 per rounded unit of relative speed, e.g. 5.4 gives 500; speeds of 4 or
          // less score nothing.
          print(gameObject.name + " collided with " + collision.gameObject.name + ", giving score " + score);

          // Adds a score output
          mainScript.score += score;

          // Spawns the score text
          GameObject scoreText = Instantiate(mainScript.scoreTextTemplate) as GameObject;
          scoreText.GetComponent<TextMesh>().text = score.ToString();
          scoreText.transform.position = transform.position;
          // Moves one unit up in the text's own local space.
          scoreText.transform.Translate(0, 1, 0);
        }
      }
    }
  }

  void Update()
  {

  }

  public HKStairDismount mainScript;
}
