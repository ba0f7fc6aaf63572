/*
 * Makes an elevator trap carry sprites by parenting them under its platform while they stand in
 * its trigger. Heroes get a helper component that turns the sprite's gravity off while grounded.
 * Only one hero rides at a time: when a different hero enters, the earlier riders are detached. On
 * destruction, every tracked rider is detached and the hero helpers are removed.
 */
using UnityEngine;


using System.Collections.Generic;

public class HKSceneTrapTools_ElevatorPlus : MonoBehaviour {
    private CharacterController controller;
    private HKSpriteL spritel;
    /// <summary>
    /// Removes itself when the object has no CharacterController or no HKSpriteL. Once a reference
    /// is found it is cached and not looked up again.
    /// </summary>
    void Update() {
        if (controller == null) {
            controller = this.transform.GetComponent<CharacterController>();
        }
        if (controller == null) {
            Destroy(this);
            return;
        }
        if (spritel == null) {
            spritel = this.transform.GetComponent<HKSpriteL>();
        }
        if (spritel == null) {
            Destroy(this);
            return;
        }
        // Gravity is off while grounded, so the sprite stays on the moving platform. It comes back
        // on as soon as the sprite leaves the ground.
        if (controller.isGrounded)
        {
            spritel.isGravity =false;
        }
        else
        {
            spritel.isGravity =true;
        }
    }
    void OnDestroy() {

        if (spritel != null) {
            // Gravity is restored when the helper is removed, so a rider never stays weightless.
            spritel.isGravity = true;
        }
    }

}



public class HKSceneTrap_Elevator : HKSceneTrapTrigger {

    HKSceneTrapBox obj;
    /// <summary>
    /// Despite the key-value name, each entry stores the sprite's localScale at its first entry.
    /// The entry is never removed, so later entries keep the first value.
    /// </summary>
    public Dictionary<HKSpriteL, Vector3> PosDictionary = new Dictionary<HKSpriteL, Vector3>();
    private Vector3 _oldPos = Vector3.zero;
    private GameObject LastHeroObj;
    public int HeroCounts = 0;
    public List<HKSpriteL> SpriteLs = new List<HKSpriteL>();
    public List<HKSpriteL> Heros = new List<HKSpriteL>();
    public override void Init(System.Action<string, float, float> _playAudio, System.Action<GameObject, EffectUnit> _playEffect, System.Action<string, float, Vector3> _playAudioByVector3) {
        base.Init(_playAudio, _playEffect, _playAudioByVector3);
        // Any BoxCollider sitting on an object that has a MeshCollider is removed.
        MeshCollider[] colliders = GetComponentsInChildren<MeshCollider>();
        foreach (MeshCollider child in colliders) {
            BoxCollider boxComponent = child.GetComponent<BoxCollider>();
            if (boxComponent != null) {
                Destroy(boxComponent);
            }
        }
    }
    void Update() {
        if (obj == null) {
            // The return does nothing here: each frame only retries the lookup until a child
            // HKSceneTrapBox is found.
            obj = transform.GetComponentInChildren<HKSceneTrapBox>();
            return;
        }
    }
    void OnDestroy() {
        foreach (var item in Heros) {
            if (item !=null) {
                var tools  = item.GetComponent<HKSceneTrapTools_ElevatorPlus>();
                if (tools !=null) {
                    Destroy(tools);
                }
                item.transform.parent = null;
            }

        }
        foreach (var item in SpriteLs) {
            if (item !=null) {
                item.transform.parent = null;
            }
        }
    }
    public override void OnHKTriggerEnter(GameObject _from,Collider _collider=null) {
        var Sprite = _collider.gameObject.collider.GetComponent<HKSpriteL>();
        if (Sprite != null) {
            // Sprites on HKHeroLayer count as heroes. Every other sprite only goes into SpriteLs.
            if (Sprite.gameObject.layer == LayerMask.NameToLayer("HKHeroLayer")) {
                // The count and the list grow on every entry, so a hero touching twice is counted
                // and listed twice.
                HeroCounts++;
                Heros.Add(Sprite);
                var tools = Sprite.GetComponent<HKSceneTrapTools_ElevatorPlus>();
                if (tools == null) {
                    tools = Sprite.gameObject.AddComponent<HKSceneTrapTools_ElevatorPlus>();
                }
                if (LastHeroObj == null) {
                    LastHeroObj = Sprite.gameObject;
                }

                // A different hero takes over. For example, with A riding and B entering, A is
                // detached and dropped from Heros, HeroCounts becomes 1 and LastHeroObj becomes B.
                if (LastHeroObj != Sprite.gameObject) {
                    HeroCounts = 1;
                    foreach (var item in Heros) {
                        if (item!=null && item!=Sprite) {
                            item.transform.parent = null;
                        }
                    }
                    Heros.RemoveAll(h => h != Sprite);
                    LastHeroObj = Sprite.gameObject;
                }
                
            } else {
                SpriteLs.Add(Sprite);

            }
            if (!PosDictionary.ContainsKey(Sprite)) {
                PosDictionary.Add(Sprite, Sprite.transform.localScale);
            }
            // The rider is parented to the parent of the box it touched, so it moves with the
            // platform.
            Sprite.transform.parent = _from.transform.parent;
            
        }
    }
    public override void OnHKTriggerExit(GameObject from, Collider _collider=null) {
        var Sprite = _collider.gameObject.collider.GetComponent<HKSpriteL>();

        if (Sprite != null &&Sprite.HKTransform !=null) {

            if (Sprite.gameObject.layer == LayerMask.NameToLayer("HKHeroLayer")) {
                var tools = Sprite.GetComponent<HKSceneTrapTools_ElevatorPlus>();
                if (tools != null) {
                    // The gravity helper is removed before the membership check, so even an
                    // untracked hero gets its gravity back.
                    Destroy(tools);
                }
                if (!Heros.Contains(Sprite)) {
                    return;
                }
                HeroCounts--;

                // A tracked hero other than the current one left while riders remain. All riders
                // are detached and the count is reset, but the Heros list is kept.
                if (LastHeroObj != Sprite.gameObject && HeroCounts!=0) {
                    foreach (var item in Heros) {
                        if (item!=null) {
                            item.transform.parent = null;
                        }
                    }
                    HeroCounts = 0;
                    LastHeroObj = null;
                    return;
                }

                // The last rider left. Everyone is detached and the list is cleared.
                if (HeroCounts==0) {
                    foreach (var item in Heros) {
                        if (item!=null) {
                            item.transform.parent = null;
                        }
                    }
                    Heros.Clear();

                    Sprite.HKTransform.parent = null;
                }
            } else {
                if (SpriteLs.Contains(Sprite)) {
                    SpriteLs.Remove(Sprite);
                }
                Sprite.HKTransform.parent = null;

                // The scale recorded at first entry is restored, because reparenting can change
                // localScale.
                Sprite.transform.localScale = PosDictionary[Sprite];
            }
        }

    }

}
