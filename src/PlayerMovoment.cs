using UnityEngine;

public class PlayerMovoment : MonoBehaviour {
    CharacterController controller;     // for movements and inputs
    public float speed = 5f;            // walking speed 
    public float jumpForce = 30f;       // jump height 
    public float gravity = 25f;         // gravity of the world(constant force to my charater)

    Vector3 moveDirection = Vector3.zero;    // for my charater x,y,z coor. also for movements
    bool jump;                               // a Jump press kept from Update for the next physics step

    void Update()
    {
        if (!GameEngine.paused && Input.GetButtonDown("Jump"))
        {
            jump = true;
        }
    }

    /// <summary>
    /// When paused, timeScale 0 stops FixedUpdate anyway. The paused check also covers the extra
    /// 0.1 s after unpausing.
    /// </summary>
    void FixedUpdate()                      // fixed update is used because frame rate is not constant. Time between update can vary between players 
    {
        if (!GameEngine.paused)             // if not in pause menu then move is prespectable 
        {
            controller = GetComponent<CharacterController>();

            // Direction and jump can only change on the ground. In the air the last horizontal
            // velocity is kept, so there is no air control.
            if (controller.isGrounded)      // if my character is touching ground then do the following...
            {
                // movement with the set base speed 
                moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
                // Input is local to the player, so "forward" follows the yaw set by PlayerCamera.
                moveDirection = transform.TransformDirection(moveDirection);
                moveDirection *= speed;

                // GetButtonDown only reports the frame it was pressed, and FixedUpdate may not run
                // in that frame, so Update keeps the press for the next step.
                if (Input.GetButtonDown("Jump") || jump)        // if jump (space key)
                {
                    moveDirection.y = jumpForce;
                }
            }
            jump = false;

            // Gravity is added even on the ground. This keeps the controller pressed down so
            // isGrounded stays true.
            moveDirection.y -= gravity * Time.deltaTime;        // if character is in the air, gravity will be affected 
            controller.Move(moveDirection * Time.deltaTime);    // update the movement velocity(distance/sec)
        }
    }
}
