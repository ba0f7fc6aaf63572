/*
 * Draws beam traps that run on a fixed cycle. Every AttackSpan seconds, Update plays every
 * parameter unit and opens a short damage window through two Delay calls. The trigger callbacks
 * fill lineGroups, which maps each beam's LineRenderer to the hero and ground objects inside its
 * box. While the window is open, Update takes, for each beam, the tracked object nearest the
 * beam's origin and shortens the beam to reach it. When that object is ground, it raycasts for the
 * exact contact point and keeps an end effect there in lineMeshEffects. It then damages the chosen
 * object through mAction, no more often than once per DamSpan.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class HKSceneTrap_LineDam : HKSceneTrapBase
{
    /// <summary>
    /// Filled from the OtherParam JSON; the times are in seconds, DamStart counted from the cycle
    /// start and DamEnd from DamStart.
    /// </summary>
    [Serializable]
    private class MyParam
    {
        public double DamStart;
        public double AttackSpan = 5;
        public double DamSpan = 1; //两次攻击的间隔时间
        public double DamEnd = 0.5; //攻击持续时间
    }

    /// <summary>
    /// Only the two Delay callbacks in Update set and clear this flag, and the per-beam work runs
    /// only while it is true.
    /// </summary>
    private bool CanDam;
    /// <summary>
    /// Holds each object's last hit time. It is cleared each time a window opens, so every object
    /// can be hit at the start of a window and after that only once more than DamSpan seconds have
    /// passed.
    /// </summary>
    private Dictionary<GameObject, float> hasAttackDictionary = new Dictionary<GameObject, float>();
    /// <summary>
    /// Starts at 0, so the first cycle fires once Time.time passes AttackSpan, counted in game time
    /// and not from Play; with the default of 5 that is at 5 s.
    /// </summary>
    private float LastAttackTime;
    private MyParam mParam;
    /// <summary>
    /// Holds one entry for each beam that has reported a tracked collider. Entries are never
    /// removed; only their lists shrink.
    /// </summary>
    private Dictionary<LineRenderer, List<GameObject>> lineGroups = new Dictionary<LineRenderer, List<GameObject>>();
    /// <summary>
    /// Holds the end effect placed where each beam meets ground; a null value means no effect is
    /// shown.
    /// </summary>
    private Dictionary<LineRenderer, GameObject> lineMeshEffects = new Dictionary<LineRenderer, GameObject>();

    public override void Play()
    {
        mParam = LitJson.JsonMapper.ToObject<MyParam>(OtherParam);
        Enable = true;
    }

    private void Update()
    {
        // Nothing runs, not even the cycle timer, until Enable is set, as Play does.
        if (!Enable)
        {
            return;
        }
        if (Enable)
        {
            if (CanDam)
            {
                foreach (KeyValuePair<LineRenderer, List<GameObject>> one in lineGroups)
                {
                    // Objects 999 units or more from the beam origin are never chosen.
                    float minDistance = 999;
                    GameObject target = null;
                    // Drops destroyed objects, which compare equal to null in Unity and whose
                    // transform cannot be read in the loop below.
                    one.Value.RemoveAll(g => g == null);
                    foreach(var go in one.Value)
                    {
                        float distance = Vector3.Distance(go.transform.position, one.Key.transform.position);
                        if(distance < minDistance)
                        {
                            minDistance = distance;
                            target = go;
                        }
                    }
                    
                    BoxCollider collider = one.Key.GetComponent<BoxCollider>();
                    // Adding a null slot first means the indexer reads below cannot throw
                    // KeyNotFoundException.
                    if (!lineMeshEffects.ContainsKey(one.Key))
                    {
                        lineMeshEffects.Add(one.Key, null);
                    }
                    if (target == null)
                    {
                        // Point 1 is given as (0, 0, length), so the beam is laid along z; with no
                        // target it runs the full length of its box.
                        one.Key.SetPosition(1, new Vector3(0, 0, collider.size.z));
                        if (lineMeshEffects[one.Key] != null)
                        {
                            var effect = lineMeshEffects[one.Key];
                            // The slot is cleared before the delayed Destroy, so a later frame
                            // spawns a fresh effect instead of moving the one being removed.
                            lineMeshEffects[one.Key] = null;
                            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.25f, () =>
                            {
                                Destroy(effect);
                            });
                        }
                        continue;
                    }
                    // A wall or ground object only bounds the beam, and the ray finds where along
                    // the beam it is actually met.
                    if (target.layer == LayerMask.NameToLayer("HKWall") || target.layer == LayerMask.NameToLayer("HKMeshGround"))
                    {
                        Transform point = one.Key.transform.FindChild("point");
                        if(point != null)
                        {
                            // The child named point gives the beam's direction in world space.
                            Vector3 dire = point.position - one.Key.transform.position;
                            Debug.DrawRay(one.Key.transform.position, dire.normalized * collider.size.z, Color.blue, 1);
                            RaycastHit hit;
                            // The ray stops at the first hero or ground collider within the box
                            // length; walls are not in this mask.
                            if (Physics.Raycast(one.Key.transform.position, dire.normalized, out hit, collider.size.z, 1 << LayerMask.NameToLayer("HKHeroLayer")|1 <<  LayerMask.NameToLayer("HKMeshGround")))
                            {
                                float distance = Vector3.Distance(one.Key.transform.position, hit.point);
                                // The beam length becomes the hit distance; for example, a hit 3.2
                                // units away puts point 1 at (0, 0, 3.2).
                                one.Key.SetPosition(1, new Vector3(0, 0, distance));
                                if(lineMeshEffects[one.Key] == null)
                                {
                                    // The end effect is loaded and spawned only the first time a
                                    // beam reaches ground; later frames just move it.
                                    GameObject go = HKResLoad.GetInstance().Load("FX_Evn_C3S5_Gear_JiGuang_End_02", false, AssetBundleType.Prefab, "FX/EVN/COM", false) as GameObject;
                                    if(go == null)
                                    {
                                        HKDebug.Error("找不到特效:FX_Evn_C3S5_Gear_JiGuang_End_02");
                                        // Returning here leaves Update for this frame, so the
                                        // remaining beams and the cycle timer wait until the next
                                        // frame.
                                        return;
                                    }
                                    var mineGo = Instantiate(go) as GameObject;
                                    mineGo.transform.position = hit.point;
                                    lineMeshEffects[one.Key] = mineGo;
                                }
                                else
                                {
                                    // This is the same point as hit.point, rebuilt from the
                                    // origin, the direction and the hit distance.
                                    var newpoint = one.Key.transform.position + dire.normalized * distance;
                                    lineMeshEffects[one.Key].transform.position = newpoint;
                                }
                                
                            }
                            else
                            {
                                one.Key.SetPosition(1, new Vector3(0, 0, collider.size.z));
                            }
                        }
                        else
                        {
                            one.Key.SetPosition(1, new Vector3(0, 0, collider.size.z));
                        }
                        
                    }
                    else
                    {
                        // For any other object, the beam ends at that object's distance from the
                        // origin.
                        one.Key.SetPosition(1, new Vector3(0, 0, minDistance));
                    }
                    
                    // The nearest object is damaged even when it is wall or ground. First contact
                    // hits at once, and later hits need more than DamSpan seconds since the last
                    // one.
                    if (hasAttackDictionary.ContainsKey(target))
                    {
                        if (Time.time - hasAttackDictionary[target] > mParam.DamSpan)
                        {
                            mAction(target, () =>
                            {
                                
                            });
                            hasAttackDictionary[target] = Time.time;
                        }
                    }
                    else
                    {
                        mAction(target, () =>
                        {
                            
                        });
                        hasAttackDictionary.Add(target, Time.time);
                    }
                }


            }
        }
        // Parsed here as well in case Enable was set without Play; if OtherParam yields null, the
        // cycle does nothing.
        if (mParam == null)
        {
            mParam = LitJson.JsonMapper.ToObject<MyParam>(OtherParam);
        }
        if (mParam == null)
        {
            return;
        }
        if (Time.time - LastAttackTime < mParam.AttackSpan)
        {
            return;
        }

        // Marks the cycle start: the next cycle begins AttackSpan seconds later, whether or not
        // anything was hit.
        LastAttackTime = Time.time;
        foreach (var one in MSceneTrapParamUnits)
        {
            PlayUnit(one);
        }
        // Both delays start at the same moment, so damage is open from DamStart to DamStart +
        // DamEnd after the cycle; with the defaults of 0 and 0.5 that is half a second.
        Delay(() =>
        {
            CanDam = true;
            // Clearing here lets every object be hit at the start of the window. With the default
            // DamSpan of 1 being longer than the 0.5 s window, each object is hit at most once per
            // window.
            hasAttackDictionary.Clear();
        }, (float)mParam.DamStart);
        Delay(() =>
        {
            CanDam = false;
        }, (float)(mParam.DamStart + mParam.DamEnd));
    }

    /// <summary>
    /// Only hero and ground colliders are tracked. The beam is identified by _from, and its group
    /// is created on the first entry, but only when _from carries a LineRenderer.
    /// </summary>
    public override void OnHKTriggerEnter(GameObject _from, Collider _collider = null)
    {
        int layer = _collider.gameObject.layer;
        if (layer == LayerMask.NameToLayer("HKHeroLayer") || layer == LayerMask.NameToLayer("HKMeshGround"))
        {
            bool hasThisLine = false;
            foreach(KeyValuePair<LineRenderer, List<GameObject>> one in lineGroups)
            {
                if(one.Key.gameObject == _from)
                {
                    hasThisLine = true;
                    // An object already in the list is not added again, so the nearest-object
                    // search sees it once.
                    if (!one.Value.Contains(_collider.gameObject))
                    {
                        one.Value.Add(_collider.gameObject);
                    }
                    break;
                }
            }
            if (!hasThisLine)
            {
                var lineComponent = _from.GetComponent<LineRenderer>();
                if (lineComponent != null)
                {
                    lineGroups.Add(lineComponent, new List<GameObject>());
                    lineGroups[lineComponent].Add(_collider.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Removes the object from that beam's list without checking its layer. An unknown beam is
    /// ignored, and a group stays even when emptied, which makes Update reset that beam to full
    /// length.
    /// </summary>
    public override void OnHKTriggerExit(GameObject _from, Collider _collider = null)
    {
        foreach (KeyValuePair<LineRenderer, List<GameObject>> one in lineGroups)
        {
            if (one.Key.gameObject == _from)
            {
                if (one.Value.Contains(_collider.gameObject))
                {
                    one.Value.Remove(_collider.gameObject);
                }
                break;
            }
        }
    }
}
