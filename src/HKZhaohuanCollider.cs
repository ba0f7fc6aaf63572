/*
 * Turns particle collisions on this object into objects for HKSpell_5049. Each collision event
 * creates an empty GameObject at the hit point, with a random 2.5 to 4 scale per axis.
 */
using UnityEngine;

public class HKZhaohuanCollider : MonoBehaviour {

    public HKSpellDataL spelldataL;

    /// <summary>
    /// Reused across callbacks; replaced with a larger array whenever safeCollisionEventSize
    /// exceeds its length.
    /// </summary>
    private ParticleSystem.CollisionEvent[] collisionEvents = new ParticleSystem.CollisionEvent[16];

    void OnParticleCollision(GameObject other) {
        ParticleSystem system = other.GetComponent<ParticleSystem>();
        int count = system.safeCollisionEventSize;

        if (collisionEvents.Length < count) {
            collisionEvents = new ParticleSystem.CollisionEvent[count];
        }

        int numpollision = system.GetCollisionEvents(gameObject, collisionEvents);
        for (int i = 0; i < numpollision; i++) {
            Vector3 pos = collisionEvents[i].intersection;
            GameObject _go = new GameObject();
            _go.transform.position = pos;
            float _sizeX = UnityEngine.Random.Range(2.5f,4f);
            float _sizeY = UnityEngine.Random.Range(2.5f,4f);
            float _sizeZ = UnityEngine.Random.Range(2.5f,4f);
            _go.transform.localScale = new Vector3(_sizeX,_sizeY,_sizeZ);
            
            // Only an HKSpell_5049 receives the object; with any other spell nothing is done with
            // it.
            if (spelldataL != null && spelldataL  is HKSpell_5049) {
                ((HKSpell_5049)spelldataL).ExecuteHurt(_go);
            }

        }

    }

}
