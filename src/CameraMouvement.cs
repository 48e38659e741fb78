/*
 * Moves the camera toward a target after all other updates each frame. It keeps the camera's own
 * depth and clamps x and y to the rectangle between minPosition and maxPosition.
 */
using UnityEngine;

public class CameraMouvement : MonoBehaviour
{
    public Transform target;
    public float smoothing;
    public Vector2 maxPosition;
    public Vector2 minPosition;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (transform.position != target.position)
        {
            Vector3 targetPosition = new Vector3(target.position.x, target.position.y, transform.position.z);
            targetPosition.x = Mathf.Clamp(targetPosition.x, minPosition.x, maxPosition.x);
            targetPosition.y = Mathf.Clamp(targetPosition.y, minPosition.y, maxPosition.y);

            // Each frame covers the fraction smoothing of the remaining gap. A value of 0.1 closes
            // 10% of the gap per frame, and 1 snaps straight to the clamped target.
            transform.position = Vector3.Lerp(transform.position, targetPosition, smoothing);
        }
    }
}
