/*
 * Copies the stats of the HKSpriteL on the same object into public fields every frame; Unity's
 * Inspector displays public fields, so this acts as a live readout of hp, attack, elements, AI
 * state and grounding.
 */
using UnityEngine;

public class HKSpriteInfoView : MonoBehaviour
{
    public HKSpriteL owner;
    public int id;
    public string Name;
    public int Hp;
    public int HpMax;
    public int attack;
    public int def;
    public int lv;
    public bool AiEnable;
    public float MoveSpeed;
    public int fire;
    public int ice;
    public int wind;
    public int light;
    public int poision;
    public int thunder;
    public HKSpriteL AiTarget;
    public bool onGround;
    public bool isGraxy;

    void Update()
    {
        if (owner == null)
        {
            // The lookup is retried every frame until a component is found.
            owner = transform.GetComponent<HKSpriteL>();
        }

        // Nothing is refreshed until Data exists, so the fields keep their last values.
        if (owner != null && owner.Data != null)
        {
            id = owner.Data.id;
            // The casts to int drop any fractional part; for example, 12.7 becomes 12.
            Hp = (int)owner.Data.hp;
            HpMax = (int)owner.Data.hp_max;
            attack = (int)owner.Data.attack;
            def = (int)owner.Data.defence;
            Name = owner.Data.m_name_i18n;
            lv = (int)owner.Data.level;
            AiEnable = owner.Behavior != null && owner.Behavior.Enable;
            MoveSpeed = (float)owner.Data.move_speed;
            fire = (int)owner.Data.elment_fire;
            wind = (int)owner.Data.elment_wind;
            light = (int)owner.Data.elment_light;
            poision = (int)owner.Data.elment_poison;
            thunder = (int)owner.Data.elment_thunder;
            ice = (int)owner.Data.elment_ice;
            isGraxy = owner.isGravity;

            // onGround is only updated when a CharacterController is present; otherwise it keeps
            // its previous value.
            if (owner.GetComponent<CharacterController>() != null)
            {
                onGround = owner.GetComponent<CharacterController>().isGrounded;
            }
            // AiTarget likewise keeps its old value while Behavior is null.
            if (owner.Behavior != null)
            {
                AiTarget = owner.Behavior.targetSpriteL;
            }

        }
    }
}
