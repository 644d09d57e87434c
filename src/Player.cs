/*
 * Moves a Rigidbody player with the movement axes and turns the view while the right mouse button
 * is held. Update gathers the input into moveOffset, and FixedUpdate applies it with MovePosition.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    private Rigidbody selfBody;
    private Vector3 moveOffset;

    public float moveSpeed;
    public float rotateSpeed;
    public Transform cameraTransform;

    private void Start()
    {
        selfBody = GetComponent<Rigidbody>();
    }

    private void Update()
    {
        Move();

        if (Input.GetMouseButton(1))
        {
            RotateView();
        }
    }

    private void Move()
    {
        moveOffset = Vector3.zero;

        float x = Input.GetAxisRaw("Horizontal");
        float z = Input.GetAxisRaw("Vertical");

        // The offset is in units per second along the player's own right and forward axes.
        if (x != 0) moveOffset += transform.right * x * moveSpeed;
        if (z != 0) moveOffset += transform.forward * z * moveSpeed;
    }

    private void FixedUpdate()
    {
        selfBody.MovePosition(transform.position + moveOffset * Time.fixedDeltaTime);
    }

    private void RotateView()
    {
        float x = Input.GetAxisRaw("Mouse X") * rotateSpeed;
        transform.Rotate(Vector3.up, x);

        float y = -Input.GetAxisRaw("Mouse Y") * rotateSpeed;
        float cameraX = cameraTransform.localEulerAngles.x + y;

        // Keeps camera pitch within 0–60 and 330–360 degrees, since localEulerAngles wraps
        // negative angles to near 360. For example, at 55 a further 10 gives 65, so the rotation
        // is skipped.
        if (cameraX > 60 && cameraX < 330) return;

        cameraTransform.Rotate(Vector3.right, y);
    }

}
