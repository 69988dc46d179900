/*
 * First-person look: Update builds up scaled mouse deltas, and Update2 applies the sum about every
 * 0.01 seconds, with only one run at a time. It applies the sum as pitch on this transform and yaw
 * on playerBody.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour
{
    public float mouseSensitivity = 2f;
    public Transform playerBody;
    float xRotation = 0f;
    float pendingMouseX, pendingMouseY;

    bool update2cd;

    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
    }
    void Update()
    {
        // Mouse movement is gathered every frame, and Update2 applies all of it when it runs.
        pendingMouseX += Input.GetAxis("Mouse X") * mouseSensitivity;
        pendingMouseY += Input.GetAxis("Mouse Y") * mouseSensitivity;
        if (update2cd == false)
        {
            StartCoroutine("Update2");
        }
    }

    System.Collections.IEnumerator Update2()
    {
        update2cd = true;

        yield return new WaitForSeconds(.01f);

        float mouseX = pendingMouseX;
        float mouseY = pendingMouseY;
        pendingMouseX = 0f;
        pendingMouseY = 0f;
        // Subtracting makes upward mouse movement tilt the view up, and the clamp keeps pitch
        // between straight up and straight down; for example, 85 minus a mouseY of -10 gives 95,
        // which is held at 90.
        xRotation -= mouseY;
        xRotation = Mathf.Clamp(xRotation, -90f, 90f);

        transform.localRotation = Quaternion.Euler(xRotation, 0f, 0f);
        playerBody.Rotate(Vector3.up * mouseX);

        update2cd = false;
        StopCoroutine("Update2");
    }
}
