/*
 * Holds Inspector-assigned scene references: diZuo objects, skybox transforms and role models.
 */
using UnityEngine;

public class HKRoleScene : MonoBehaviour
{
    public GameObject[] diZuo;
    public Transform[] skyBoxTransform;
    public GameObject liehunModel;//猎魂模型
    public GameObject anyingModel;//暗影模型
    public GameObject mowuModel;//魔武模型
    public GameObject modelGameObject;
}
