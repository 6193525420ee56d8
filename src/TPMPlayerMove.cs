/*
 * Moves a CharacterController relative to the camera's facing, applies gravity in a separate move,
 * and turns the player toward the camera's heading only while moving.
 */
using UnityEngine;

public class TPMPlayerMove : MonoBehaviour
{
    CharacterController Controller;
    public float Speed;
    public Transform Cam;
    public float Gravity = 9.81f;
    Vector3 velocity;
    // Start is called before the first frame update
    void Start()
    {
        Controller = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {
        float x = Input.GetAxis("Horizontal") * Speed * Time.deltaTime;
        float y = Input.GetAxis("Vertical") * Speed * Time.deltaTime;

        Vector3 move = Cam.transform.right * x + Cam.transform.forward * y;
        // Zeroing y stops a tilted camera from pushing the player up or down.
        move.y = 0;
        Controller.Move(move);

        if (!Controller.isGrounded)
        {
            velocity.y += Physics.gravity.y * Time.deltaTime;
        }
        else
        {
            // While grounded, vertical speed is held at a small constant instead of building up,
            // so each fall starts from -2.
            velocity.y = -2f;
        }

        Controller.Move(velocity * Time.deltaTime);

        if(move.magnitude != 0)
        {
            transform.Rotate(Vector3.up * Input.GetAxis("Mouse X") * Cam.GetComponent<TPMCameraMove>().sensivity * Time.deltaTime);
            Quaternion rotation = Cam.rotation;
            // Only the y and w components of the camera rotation are kept, and Lerp covers 10% of
            // the remaining turn each frame.
            rotation.x = 0;
            rotation.z = 0;
            transform.rotation = Quaternion.Lerp(transform.rotation, rotation, 0.1f);
        }
    }
}
