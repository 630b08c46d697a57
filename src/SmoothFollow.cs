using UnityEngine;

//Simple camera script that follows a target
public class SmoothFollow : MonoBehaviour
{
    //The target we are following
    [HideInInspector]
    public Transform target;

    //The distance in the x-z plane to the target
    public float distance = 10.0f;

    //The height we want the camera to be above the target
    public float height = 5.0f;

    //How much we damp the height and the rotation
    public float heightDamping = 2.0f;
    /// <summary>
    /// Damping values are multiplied by Time.deltaTime, so larger numbers close the gap faster per
    /// second.
    /// </summary>
    public float rotationDamping = 3.0f;

    /// <summary>
    /// Runs in LateUpdate so the camera moves after the target has moved this frame.
    /// </summary>
    void LateUpdate()
    {
        // With no target assigned the camera stays where it is.
        if (!target)
        {
            return;
        }

        // Calculate the current rotation angles
        var wantedRotationAngle = target.eulerAngles.y;
        var wantedHeight = target.position.y + height;

        var currentRotationAngle = transform.eulerAngles.y;
        var currentHeight = transform.position.y;

        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        // Convert the angle into a rotation
        var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position = target.position;
        // Places the camera distance units behind the target along its damped heading; with
        // distance 10 and heading 0 it sits 10 units along negative z.
        transform.position -= currentRotation * Vector3.forward * distance;

        // Set the height of the camera
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

        // Always look at the target
        transform.LookAt(target);
    }
}
