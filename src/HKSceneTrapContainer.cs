/*
 * Finds the trap configuration for the running scene and turns the matching child objects into
 * working scene traps. Init reads the scene name and drops "_AB" from it. If no Config matching
 * that scene is already set, it loads the shared HKSceneTrapTable from Resources. It then calls
 * InitSceneTrap for every child HKGearConfig whose object name equals a config's GroupName.
 * InitSceneTrap is static, so it can also be called without a container: it adds or reuses the
 * trap component, sets up the named BoxColliders and hands the per-trap parameters over.
 */
using UnityEngine;

public class HKSceneTrapContainer : MonoBehaviour {
    [HideInInspector]
    public HKSceneTrapList Config;

    public void Init() {
        string sceneName = HKToolsUtil.GetCurrentSceneNameByRuntime();
        // Asset-bundle builds of a scene carry an "_AB" suffix; removing it lets both builds use
        // the same config entry.
        sceneName = sceneName.Replace("_AB", string.Empty);
        // A Config set in advance is kept only when its SceneName equals the bare name. Otherwise
        // table entries are matched by full asset path, for example "C1S3_AB" becomes
        // "Assets/HKScene/HKSoulSplit/C1S3.unity".
        if (Config == null || Config.SceneName != sceneName) {
            HKSceneTrapTable tables = Resources.Load<HKSceneTrapTable>("HKAsset/SceneTrap/HKSceneTrapTable");
            // If the table asset is missing, Init returns with no error log. This leaves any
            // earlier Config unused.
            if (tables == null) {
                return;
            }
            // The first matching entry wins. If nothing matches, any Config assigned earlier stays
            // in place.
            foreach (HKSceneTrapList item in tables.TapLists) {
                if (item.SceneName == ("Assets/HKScene/HKSoulSplit/" + sceneName + ".unity")) {
                    Config = item;
                    break;
                }
            }
        }
        if (Config == null) {
            Debug.LogError("没有找到场景机关配置,请检查." + "名字：" + sceneName);
            return;
        }
        // The search includes this object itself and inactive children are skipped. One config can
        // match several gears with the same name, and each match is set up on its own.
        HKGearConfig[] gears = transform.GetComponentsInChildren<HKGearConfig>();
        foreach (HKSceneTrapConfig item in Config.TrapConfigs) {
            foreach (HKGearConfig gear in gears) {
                if (gear.gameObject.name == item.GroupName) {
                    InitSceneTrap(item, gear.gameObject);
                }
            }
        }
    }

    public static HKSceneTrapBase InitSceneTrap(HKSceneTrapConfig config, GameObject gear) {
        // An existing trap component is reused, and its myType is then left as it is. A new one is
        // chosen by TrapType.
        HKSceneTrapBase target = gear.GetComponent<HKSceneTrapBase>();
        if (target == null) {
            switch (config.TrapType) {
            case SceneTrapDefine.TrapTypes.Trigger:
                target = gear.gameObject.AddComponent<HKSceneTrapTrigger>();
                break;
            case SceneTrapDefine.TrapTypes.RepeatedlyDam:
                target = gear.gameObject.AddComponent<HKSceneTrap_RepeatedlyDam>();
                break;
            case SceneTrapDefine.TrapTypes.RepeatedShoot:
                target = gear.gameObject.AddComponent<HKSceneTrap_RepeatedlyShoot>();
                break;
            case SceneTrapDefine.TrapTypes.RectBuff:
                target = gear.gameObject.AddComponent<HKSceneTrap_RectStay>();
                break;
            case SceneTrapDefine.TrapTypes.LoopDam:
                target = gear.gameObject.AddComponent<HKSceneTrap_LoopDam>();
                break;
            case SceneTrapDefine.TrapTypes.Elevator:
                target = gear.gameObject.AddComponent<HKSceneTrap_Elevator>();
                break;
            case SceneTrapDefine.TrapTypes.LineRepeatedlyDam:
                target = gear.gameObject.AddComponent<HKSceneTrap_LineDam>();
                break;
            case SceneTrapDefine.TrapTypes.OnceDam:
                target = gear.gameObject.AddComponent<HKSceneTrap_OnceDam>();
                break;
            case SceneTrapDefine.TrapTypes.RangeDamShoot:
                target = gear.gameObject.AddComponent<HKSceneTrap_RangeDamShoot>();
                break;
            default:
                break;
            }


            target.myType = config.TrapType;
        }
        foreach (BoxColiiderUnit item in config.BoxoColiiderUnits) {
            // The search runs over all descendants, including the gear itself. Every transform
            // with a matching name is configured, so duplicate names all get the same collider.
            Transform[] childtransform = gear.gameObject.GetComponentsInChildren<Transform>();
            foreach (Transform child in childtransform) {
                if (child.name == item.Name) {
                    BoxCollider target_collider = child.GetComponent<BoxCollider>();
                    if (target_collider == null) {
                        target_collider = child.gameObject.AddComponent<BoxCollider>();
                    }
                    target_collider.center = item.CenterVector3;
                    target_collider.size = item.Scale;
                    target_collider.isTrigger = item.isTrigger;
                    // A collider on a child object gets an HKSceneTrapBox whose target points back
                    // to the gear's trap component. This ties the child's contacts to that trap. A
                    // collider on the gear itself needs no such link.
                    if (target_collider.gameObject != gear.gameObject) {
                        HKSceneTrapBox trap_bottom_childBox = target_collider.gameObject.GetComponent<HKSceneTrapBox>();
                        if (trap_bottom_childBox == null) {
                            trap_bottom_childBox = target_collider.gameObject.AddComponent<HKSceneTrapBox>();
                        }
                        trap_bottom_childBox.target = target;
                    }
                    if (item.hasRigbody) {
                        Rigidbody target_rigidbody = child.GetComponent<Rigidbody>();
                        if (target_rigidbody == null) {
                            target_rigidbody = child.gameObject.AddComponent<Rigidbody>();
                        }
                        // The Rigidbody is added only so the collider takes part in physics
                        // contacts. Gravity is turned off so the part does not fall.
                        target_rigidbody.useGravity = false;
                    }
                }
            }
        }
        if (target != null) {
            target.MSceneTrapParamUnits = config.SceneTrapParamUnits;
            target.OtherParam = config.OtherParams;
            // Parameters are assigned before SetAnimatorContoller, so that call can read them.
            target.SetAnimatorContoller();
        }
        return target;
    }
}
