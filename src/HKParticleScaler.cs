/*
 * Scales the start speed, start size and gravity of all child particle systems to ScaleFactor.
 */
using UnityEngine;

public class HKParticleScaler : MonoBehaviour
{
    //缩放倍数
  public float ScaleFactor;
    
  private float oldScale = 1f;

  private void Start()
  {

  }

  // Method to scale the shuriken systems attached to the object
  public void ScaleShurikenSystems()
  {
    if (oldScale == ScaleFactor)return;
    // Scales by the ratio to the last applied factor, not from the original values: going 1 to 2
    // to 3 multiplies by 2, then by 1.5.
    float scaleFactor = ScaleFactor / oldScale;
      ParticleSystem[] ps = GetComponentsInChildren<ParticleSystem>();
    foreach (ParticleSystem system in ps)
    {
        system.startSpeed *= scaleFactor;
      system.startSize *= scaleFactor;
      system.gravityModifier *= scaleFactor;
    }
    oldScale = ScaleFactor;
  }
}
