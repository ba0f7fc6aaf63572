/*
 * Reads the colliding particle system's events into a reused buffer and marks each hit point with
 * a new object, scaled independently on each axis, that is destroyed again right away.
 */
using UnityEngine;

/// <summary>
/// Attach to an object that particle collisions reach; each collision point gets a temporary empty
/// object with a random size, released at the end of the frame.
/// </summary>
public class HKDuyuCollider : MonoBehaviour
{
    public HKSpellDataL spelldataL;
	
    void OnParticleCollision(GameObject other)
    {
        ParticleSystem part = other.GetComponent<ParticleSystem>();
        // This size is enough to hold every collision event, so the buffer grows to it; with the
        // default 16 and 20 events, a 20-element array replaces it and is kept.
        int safeLength = part.safeCollisionEventSize;
        if (collisionEvents.Length < safeLength)
        {
            collisionEvents = new ParticleSystem.CollisionEvent[safeLength];
        }

        // Only the returned count of entries is fresh; slots past it hold events from earlier
        // calls.
        int numCollisionEvents = part.GetCollisionEvents(gameObject, collisionEvents);
        int i = 0;
        while (i < numCollisionEvents)
        {
            var collisionEvent = collisionEvents[i];
            Vector3 pos = collisionEvent.intersection;

            GameObject r = new GameObject();
            r.transform.position = pos;
            float scaleX = Random.Range(2.5f, 4.0f);
            float scaleY = Random.Range(2.5f, 4.0f);
            float scaleZ = Random.Range(2.5f, 4.0f);
            r.transform.localScale = new Vector3(scaleX, scaleY, scaleZ);
            Destroy(r);

            if (spelldataL != null)
            {
                if (HKApplicationEvent.IsInMultiPVEScene())
                {
                    if (spelldataL is HKSpell_7013)
                    {
                        i++;
                        continue;
                    }
                }
            }
            i++;
        }
        ;
    }

    /// <summary>
    /// Shared across calls and never shrinks, so no array is allocated per collision.
    /// </summary>
    ParticleSystem.CollisionEvent[] collisionEvents = new ParticleSystem.CollisionEvent[16];
}
