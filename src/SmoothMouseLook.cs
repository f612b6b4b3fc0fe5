/*
 * Turns the camera with the mouse. A drag with the left button held changes rotationCamX (around
 * the vertical axis) and rotationCamY (up and down), and the camera eases toward the rotation they
 * give. SaveData saves and restores the two angles.
 */
using UnityEngine;

public class SmoothMouseLook : MonoBehaviour
{
    public float rotationCamX;
    public float rotationCamY;

    public float sensitivity = 3f;
    public float smoothing = 5f;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            rotationCamX = rotationCamX + Input.GetAxis("Mouse X") * sensitivity;
            rotationCamY = rotationCamY - Input.GetAxis("Mouse Y") * sensitivity;
        }

        transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(rotationCamY, rotationCamX, 0f), smoothing * Time.deltaTime);
    }
}
