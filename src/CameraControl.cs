/*
 * Each frame eases this object toward a point set relative to the target, then keeps its x and y
 * inside the minPos–maxPos box.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    public Transform target;
    public Vector3 minPos;
    public Vector3 maxPos;
    public float smoothTime = 0.3f;
    private Vector3 velocity = Vector3.zero;

    void Update()
    {
        // The offset (0, 2, -10) is in the target's local space, so it turns and scales with the
        // target.
        Vector3 targetPosition = target.TransformPoint(new Vector3(0, 2, -10));
        transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref velocity, smoothTime);
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, minPos.x, maxPos.x), Mathf.Clamp(transform.position.y, minPos.y, maxPos.y), transform.position.z);
    }
}
