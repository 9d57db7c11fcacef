using UnityEngine;

/// <summary>
/// Keeps the target pitch and yaw in static fields, so the weapons can add recoil by changing
/// rotationX directly.
/// </summary>
public class PlayerCamera : MonoBehaviour {

    public Camera playerCamera;              // get my main camera 
    public float mouseSensitivity = 3f;      // mouse sensitivity 
    public float smoothScale = .05f;         // smoothness / threshold

    public static float rotationX;           // x rotation
    public static float rotationY;           // y rotation
    public Vector2 lookAngle = new Vector2(-80, 80);    // for move clamping 

    Vector3 currentRotation;                 // current rotational val
    Vector3 rotationSmoothVelocity;          // rotational smooth value 
	
	void Update () {
        if (!GameEngine.paused)    // if not in pause menu 
        {
            // Moving the mouse up lowers rotationX, which tilts the camera up.
            rotationX -= Input.GetAxis("Mouse Y") * mouseSensitivity;      // rotationX = geting y-axis / currentRotation
            rotationY += Input.GetAxis("Mouse X") * mouseSensitivity;      // rotationY = geting x-axis / currentRotation

            // Only pitch is clamped, to lookAngle (-80 to 80 by default). Yaw builds up without
            // limit.
            rotationX = Mathf.Clamp(rotationX, lookAngle.x, lookAngle.y);  // clamping my move from -80 to 80

            // set my current rotation to (x,y) and no z-axis, smooth to the rotationSmoothVelocity smooth value 
            currentRotation = Vector3.SmoothDamp(currentRotation, new Vector3(rotationX, rotationY), ref rotationSmoothVelocity, smoothScale);

            // Pitch goes on the camera and yaw on the body, so movement follows the facing without
            // tilting the body.
            playerCamera.transform.localEulerAngles = new Vector3(currentRotation.x, 0, currentRotation.z); // clamp the camera by the currentRotation    
            transform.localEulerAngles = new Vector3(0, currentRotation.y, 0);          // clamp its like the camera, but for the player
        }
    }
}
