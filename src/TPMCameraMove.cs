/*
 * Orbits the camera around lookAt from mouse input in LateUpdate, which runs after all Update
 * calls, and keeps the pitch between 0 and 50 degrees.
 */
using UnityEngine;

public class TPMCameraMove : MonoBehaviour
{
    const float YMin = 0.0f;
    const float YMax = 50.0f;

    public Transform lookAt;
    public Transform Player;
    public float distance = 10f;
    public float sensivity = 4f;

    private float currentX = 0.0f;
    private float currentY = 0.0f;

    public LayerMask collisionLayer;

    private void LateUpdate()
    {
        currentX += Input.GetAxis("Mouse X") * sensivity * Time.deltaTime;
        currentY += Input.GetAxis("Mouse Y") * sensivity * Time.deltaTime;

        currentY = Mathf.Clamp(currentY, YMin, YMax);

        // The offset points distance units behind the target and is rotated by pitch and yaw: with
        // both at 0 and distance 10, the camera sits at lookAt plus (0, 0, -10).
        Vector3 currentPos = new Vector3(0, 0, -distance);
        Quaternion currRot = Quaternion.Euler(currentY, currentX, 0);

        Vector3 desiredPos = lookAt.position + currRot * currentPos;

        RaycastHit hit;
        // A ray cast from the target toward the camera on collisionLayer pulls the camera in to
        // the first hit, so geometry never sits between them.
        if (Physics.Raycast(lookAt.position, desiredPos - lookAt.position, out hit, distance, collisionLayer))
        {
            desiredPos = hit.point;
        }

        transform.position = desiredPos;
        transform.LookAt(lookAt.position);
    }
}
