/*
 * An HKBaseSprite subclass whose Run does nothing, concrete so the tests can create it.
 */
using UnityEngine;

public class UTest_SpriteL :HKBaseSprite
{
    public override void Run()
    {
    }

}
