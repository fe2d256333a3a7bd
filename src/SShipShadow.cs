/*
 * Keeps a shadow on the surface below its parent. Each frame it casts a ray 100 units down from
 * the parent and places the shadow 0.2 above the hit point. It then keeps only the local height,
 * so the shadow stays directly under the parent.
 */
using UnityEngine;

public class SShipShadow : MonoBehaviour {
    Transform tr;
    public RaycastHit hitInfor = new RaycastHit();

    LayerMask layerMask = (1 << 4) + (1 << 13);

    /// <summary>
    /// Caches the Transform on first access and hides the inherited property.
    /// </summary>
    public new Transform transform
    {
        get
        {
            if (tr == null)
            {
                tr = gameObject.transform;
            }
            return tr;
        }
    }

    void Update()
    {
        if (Physics.Raycast(transform.parent.position, Vector3.down, out hitInfor, 100))
        {
            transform.position = hitInfor.point + Vector3.up * 0.2f;
            // Zeroes local x and z, keeping only the vertical offset found by the raycast.
            transform.localPosition = transform.localPosition.y * Vector3.up;
        }
    }
}
