/*
 * Turns particle collisions on this object into objects passed to a spell. For each collision
 * event, it creates an empty GameObject at the hit point, with a random 2.5 to 4 scale on each
 * axis. It then hands the object to the bound spell's ExecuteHurt.
 */
using UnityEngine;

public class HKXuewuCollider : MonoBehaviour {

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
            
            if (spelldataL != null) {
                // HKSpell_6003 is served only in a multi-PVE scene; otherwise the spell must be an
                // HKSpell_5109, or nothing is done with the created object.
                if (HKApplicationEvent.IsInMultiPVEScene() && spelldataL  is HKSpell_6003) {
                    ((HKSpell_6003)spelldataL).ExecuteHurt(_go);
                }
                else if(spelldataL is HKSpell_5109) {
                    ((HKSpell_5109)spelldataL).ExecuteHurt(_go);
                }
            }
        }

    }

}
