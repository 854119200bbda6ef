using UnityEngine;

public class CameraController : MonoBehaviour
{
    public static CameraController instance;

    public Transform target;

    void Awake()
    {
        instance = this;
    }

    // Keeps the camera over the target, at its own depth.
    void Update()
    {
        if (target != null)
        {
            transform.position = new Vector3(target.position.x, target.position.y, transform.position.z);
        }
    }

    public void ChangeTarget(Transform newTarget, string targetTag)
    {
        target = newTarget;
    }
}
