/*
 * Turns each particle hit on this object into a stone prefab loaded through HKResLoad and placed
 * at the hit point with a random scale of 2.5 to 4.0 per axis; when the spell data is an
 * HKSpell_5026, each stone is passed to its ExecuteHurt.
 */
using UnityEngine;

public class HKHuolei : MonoBehaviour
{
    public HKSpellDataL spelldataL;
	
    void OnParticleCollision(GameObject other)
    {
        ParticleSystem part = other.GetComponent<ParticleSystem>();
        int safeLength = part.safeCollisionEventSize;
        if (collisionEvents.Length < safeLength)
        {
            collisionEvents = new ParticleSystem.CollisionEvent[safeLength];
        }

        // Only this many entries are read; older events further along the buffer are ignored.
        int numCollisionEvents = part.GetCollisionEvents(gameObject, collisionEvents);
        int i = 0;
        while (i < numCollisionEvents)
        {
            var collisionEvent = collisionEvents[i];
            Vector3 pos = collisionEvent.intersection;

            GameObject r = HKResLoad.GetInstance().Load("Mod_Com_Stone", true, AssetBundleType.Prefab, "HKSprite/HKBullet", false) as GameObject;
            r.transform.position = pos;
            float scaleX = Random.Range(2.5f, 4.0f);
            float scaleY = Random.Range(2.5f, 4.0f);
            float scaleZ = Random.Range(2.5f, 4.0f);
            r.transform.localScale = new Vector3(scaleX, scaleY, scaleZ);

            // With no spell data or another spell type, the stone is still placed but no hurt is
            // run.
            if (spelldataL != null && spelldataL is HKSpell_5026)
            {
                ((HKSpell_5026)spelldataL).ExecuteHurt(r);
            }
            i++;
        }
        ;
    }

    ParticleSystem.CollisionEvent[] collisionEvents = new ParticleSystem.CollisionEvent[16];
}
