/*
 * Moves a CharacterController by cross-platform input each physics step and turns it to face the
 * horizontal move direction. jump() only sets a flag; while it holds and jumptimer is positive,
 * each step lifts by a fixed amount, and otherwise falling speed builds, the timer resets to 0.5
 * and the flag clears. Entering or leaving a trigger tagged Water sets the speed factor to 0.3 or
 * 1.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class playerControl : MonoBehaviour
{
    public UnityStandardAssets.CrossPlatformInput.Joystick joy;

    private CharacterController controller;
    private Vector3 moveDirection;
    private Vector3 moveDirectionFake;
    private Quaternion playerRot;
    private float joyXsin;
    private float joyYsin;
    /// <summary>
    /// Reset to 0.5 on every step that is not jumping, so the 1.5 start value only matters if
    /// jump() is called before the first physics step.
    /// </summary>
    private float jumptimer = 1.5f;
    private float gravity = 1f;
    private float speed = 1f;
    private int focusY;
    public bool needjump;
    public Vector2 movement;
    private float vSpeed = 0;

    [Header("-----=Animator=-----")]
    public Animator anim;
    // Use this for initialization
    void Start()
    {
        controller = GetComponent<CharacterController>();

    }

    public void UpdateStats()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }

    void FixedUpdate()
    {
        UpdateMove();
    }
    private void UpdateMove()
    {
        movement = new Vector2(
           CrossPlatformInputManager.GetAxis("Horizontal"),
            CrossPlatformInputManager.GetAxis("Vertical"));

        movement *= speed;

        Vector3 vel = Vector3.zero;

        // With 0.5 s left and 0.02 s steps, a jump lifts for 25 steps of 0.1 units each; vSpeed is
        // left as it was meanwhile.
        if (needjump && jumptimer > 0)
        {
            vel.y = 2;
            jumptimer -= Time.deltaTime;
        }
        else
        {
            // Each step adds gravity*deltaTime of fall speed, e.g. 0.02 per 0.02 s step; on the
            // ground the fall speed starts again from 0.
            if (controller.isGrounded) vSpeed = 0;
            vSpeed -= gravity * Time.deltaTime;
            vel.y = vSpeed;

            jumptimer = 0.5f;
            needjump = false;
        }

        // Move takes an offset per call, not a velocity, so dividing by 20 makes full tilt at
        // speed 1 move 0.05 units per physics step.
        moveDirection = new Vector3(movement.x, vel.y, movement.y) / 20;
        moveDirectionFake = new Vector3(movement.x, 0, movement.y) / 20;

        // Gets the squared length of the scaled input, e.g. full tilt in water gives 0.3 squared,
        // 0.09.
        anim.SetFloat("Speed_f", movement.sqrMagnitude);

        controller.Move(moveDirection);

        // Turning only on horizontal input keeps the last facing once the stick is released.
        if (moveDirectionFake != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(moveDirectionFake);
        }
    }
    public void jump()
    {
        needjump = true;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Water")
        {
            // The factor is set, not multiplied, so leaving any Water trigger restores speed 1
            // even while still inside another.
            speed = 0.3f;
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Water")
        {
            speed = 1f;
        }
    }
}
