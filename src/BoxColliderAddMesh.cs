using System.Collections.Generic;
using UnityEngine;

public class BoxColliderAddMesh : MonoBehaviour
{
    public GameObject m_collider;

    [HideInInspector]
    public List<Transform> m_colliderObjects = new List<Transform>();

    public void AddMesh()
    {
        this.ClearObject();
        this.CreateMeshByCollider(base.gameObject.transform);
    }

    public void CreateMeshByCollider(Transform _transform)
    {
        foreach (object obj in _transform)
        {
            Transform transform = (Transform)obj;
            if (!this.m_colliderObjects.Contains(transform))
            {
                BoxCollider boxCollider = transform.GetComponent<BoxCollider>();
                if (boxCollider != null)
                {
                    this.CreateCube(boxCollider.transform, boxCollider);
                }
                CapsuleCollider capsuleCollider = transform.GetComponent<CapsuleCollider>();
                if (capsuleCollider != null)
                {
                    this.CreateCapsuleCollider(capsuleCollider.transform, capsuleCollider);
                }
                this.CreateMeshByCollider(transform);
            }
        }
    }

    private void ClearObject()
    {
        foreach (Transform transform in this.m_colliderObjects)
        {
            Object.DestroyImmediate(transform.gameObject);
        }
        this.m_colliderObjects.Clear();
    }

    private void CreateCube(Transform _tranform, BoxCollider _collider)
    {
        GameObject gameObject = HKResLoad.GetInstance().Load("Cube", true, AssetBundleType.Prefab, "HKTest", false) as GameObject;
        gameObject.transform.parent = this.m_collider.transform;
        Vector3 localEulerAngles = _tranform.localEulerAngles;
        gameObject.transform.localEulerAngles = localEulerAngles;
        Vector3 localScale = _tranform.localScale;
        Vector3 position = _tranform.position;
        Vector3 size = _collider.size;
        Vector3 center = _collider.center;
        // The copy's collider is reset to unit size and zero centre because the source size and
        // centre are folded into the scale and position set below.
        gameObject.GetComponent<BoxCollider>().size = Vector3.one;
        gameObject.GetComponent<BoxCollider>().center = Vector3.zero;
        gameObject.transform.localScale = new Vector3(localScale.x * size.x, localScale.y * size.y, localScale.z * size.z);
        float x = position.x;
        float y = position.y;
        float z = position.z;
        // Example with no rotation: source localScale (2,1,1), size (1,2,3), center (0.5,0,0) and
        // position (0,0,0) give scale (2,2,3) and offset (1,0,0), so the cube sits at (1,0,0). The
        // source's world position plus this offset is assigned as the local position under
        // m_collider.
        Vector3 vector = Quaternion.Euler(localEulerAngles.x, localEulerAngles.y, localEulerAngles.z) * new Vector3(center.x * localScale.x, center.y * localScale.y, center.z * localScale.z);
        gameObject.name = _tranform.gameObject.name;
        position = new Vector3(x, y, z) + vector;
        gameObject.transform.localPosition = position;
        this.m_colliderObjects.Add(gameObject.transform);
    }

    /// <summary>
    /// Copies position and rotation from the source transform, and scales the default capsule
    /// (radius 0.5, height 2) by the transform's scale times the collider's radius and height.
    /// The collider's centre offset and direction are not copied.
    /// </summary>
    public void CreateCapsuleCollider(Transform _transform, CapsuleCollider _capsuleCollider)
    {
        GameObject gameObject = HKResLoad.GetInstance().Load("Capsule", true, AssetBundleType.Prefab, "HKTest", false) as GameObject;
        gameObject.transform.parent = this.m_collider.transform;
        gameObject.transform.position = _transform.position;
        gameObject.transform.localEulerAngles = _transform.localEulerAngles;
        Vector3 localScale = _transform.localScale;
        // Radius 0.5, height 2 and unit scale give (1,1,1), which is the prefab's own size. Radius
        // 1 and height 4 give (2,2,2).
        gameObject.transform.localScale = new Vector3(localScale.x * _capsuleCollider.radius * 2f, localScale.y * _capsuleCollider.height / 2f, localScale.z * _capsuleCollider.radius * 2f);
        CapsuleCollider component = gameObject.GetComponent<CapsuleCollider>();
        component.center = Vector3.zero;
        component.radius = 0.5f;
        component.height = 2f;
        this.m_colliderObjects.Add(gameObject.transform);
    }
}
