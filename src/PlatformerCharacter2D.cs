using System;
using UnityEngine;

public class PlatformerCharacter2D : MonoBehaviour
{
    [SerializeField] private float m_MaxSpeed = 10f;                    // The fastest the player can travel in the x axis.
    [SerializeField] private float m_JumpForce = 400f;                  // Amount of force added when the player jumps.
    [Range(0, 1)] [SerializeField] private float m_CrouchSpeed = .36f;  // Amount of maxSpeed applied to crouching movement. 1 = 100%
    [SerializeField] private bool m_AirControl = false;                 // Whether or not a player can steer while jumping;
    [SerializeField] private LayerMask m_WhatIsGround;                  // A mask determining what is ground to the character

    private Transform m_GroundCheck;    // A position marking where to check if the player is grounded.
    const float k_GroundedRadius = .2f; // Radius of the overlap circle to determine if grounded
    private bool m_Grounded;            // Whether or not the player is grounded.
    private Transform m_CeilingCheck;   // A position marking where to check for ceilings
    const float k_CeilingRadius = .01f; // Radius of the overlap circle to determine if the player can stand up
    private Animator m_Anim;            // Reference to the player's animator component.
    private Rigidbody2D m_Rigidbody2D;
    private bool m_FacingRight = true;  // For determining which way the player is currently facing.
    public bool m_climb;
    private float climb_speed;
    public bool ladder_below;

    /// <summary>
    /// GroundCheck and CeilingCheck must exist at those child paths. Otherwise Find returns null
    /// and FixedUpdate and Move throw.
    /// </summary>
    private void Awake()
    {
        // Setting up references.
        m_GroundCheck = transform.Find("GroundCheck");
        m_CeilingCheck = transform.Find("CeilingCheck");
        m_Anim = GetComponent<Animator>();
        m_Rigidbody2D = GetComponent<Rigidbody2D>();
    }


    private void FixedUpdate()
    {
        // True when the previous step ended in the air, so landing sends OnFall with the impact
        // speed.
        bool was_airborne = !m_Grounded;
        m_Grounded = false;

        // The player is grounded if a circlecast to the groundcheck position hits anything designated as ground
        // This can be done using layers instead but Sample Assets will not overwrite your project settings.
        Collider2D[] colliders = Physics2D.OverlapCircleAll(m_GroundCheck.position, k_GroundedRadius, m_WhatIsGround);
        for (int i = 0; i < colliders.Length; i++)
        {
            if (colliders[i].gameObject != gameObject)
            {
                m_Grounded = true;
                if (was_airborne)
                {
                    // Sent once for each ground collider overlapped on the landing step. An
                    // object named GameCore must exist, or Find returns null and this throws.
                    GameObject.Find("GameCore").SendMessage("OnFall", m_Rigidbody2D.velocity.magnitude, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        m_Anim.SetBool("Ground", m_Grounded);

        // Set the vertical animation
        if (m_climb)
        {
            m_Anim.SetFloat("vSpeed", climb_speed);
        }
        else
        {
            m_Anim.SetFloat("vSpeed", m_Rigidbody2D.velocity.y);
        }

        m_Anim.SetBool("Climb", m_climb);
    }


    /// <summary>
    /// Called once per physics step by Platformer2DUserControl. Axis values are expected in -1..1.
    /// </summary>
    public void Move(float move_h, float move_v, bool crouch, bool jump)
    {
        // If crouching, check to see if the character can stand up
        if (!crouch && m_Anim.GetBool("Crouch"))
        {
            // If the character has a ceiling preventing them from standing up, keep them crouching
            if (Physics2D.OverlapCircle(m_CeilingCheck.position, k_CeilingRadius, m_WhatIsGround))
            {
                crouch = true;
            }
        }

        // Set whether or not the character is crouching in the animator
        m_Anim.SetBool("Crouch", crouch);

        //only control the player if grounded or airControl is turned on
        if (m_Grounded || m_AirControl)
        {

            // Walking is skipped while climbing. Horizontal velocity is then set only by the
            // ladder jump below.
            if (!m_climb)
            {
                // Reduce the speed if crouching by the crouchSpeed multiplier
                move_h = (crouch ? move_h * m_CrouchSpeed : move_h);

                // Set the Speed animator parameter to the absolute value of the horizontal input.
                m_Anim.SetFloat("Speed", Mathf.Abs(move_h));

                // Move the character
                m_Rigidbody2D.velocity = new Vector2(move_h * m_MaxSpeed, m_Rigidbody2D.velocity.y);


                // If the input is moving the player right and the player is facing left...
                if (move_h > 0 && !m_FacingRight)
                {
                    // ... flip the player.
                    Flip();
                }
                // Otherwise if the input is moving the player left and the player is facing right...
                else if (move_h < 0 && m_FacingRight)
                {
                    // ... flip the player.
                    Flip();
                }
            }
        }


        // If climbing
        if (m_climb)
        {

            // The climb is a transform move at input times m_MaxSpeed, e.g. 1 × 10 = 10 units per
            // second. Called from FixedUpdate, Time.deltaTime is the fixed step.
            m_Anim.SetFloat("Speed", Mathf.Abs(move_h));

            // Move the character
            transform.Translate(new Vector2(0, move_v * m_MaxSpeed * Time.deltaTime));

            // Inputs within ±0.01 count as idle, so small stick noise does not start the climb
            // animation.
            climb_speed = 0;

            // Set climb speed
            if (move_v > 0.01)
            {
                climb_speed = 1;
            }

            if (move_v < -0.01)
            {
                climb_speed = -1;
            }
        }
        // If the player should jump...
        if (m_Grounded)
        {
            // Needs both the flag and the animator's Ground, which FixedUpdate sets. Clearing both
            // blocks a second jump in this step.
            if (jump && m_Anim.GetBool("Ground"))
            {
                // Add a vertical force to the player.
                m_Grounded = false;
                m_Anim.SetBool("Ground", false);
                m_Rigidbody2D.AddForce(new Vector2(0f, m_JumpForce));
                SoundCore.instance.PlaySound("snd_jump");
            }
        }

        // If climbing and jump is pressed
        if (m_climb && move_h != 0)
        {
            // Jumping off a ladder needs sideways input. Physics is turned back on so the force
            // applies, but m_climb stays set until Ladder's exit trigger clears it.
            if (jump && m_Anim.GetBool("Climb"))
            {
                // Set the character to non kinematic
                // Add a vertical force to the player.
                m_Rigidbody2D.isKinematic = false;
                m_Rigidbody2D.velocity = new Vector2(move_h * m_MaxSpeed, m_Rigidbody2D.velocity.y);
                m_Rigidbody2D.AddForce(new Vector2(0f, m_JumpForce));
                SoundCore.instance.PlaySound("snd_jump");

                // If the input is moving the player right and the player is facing left...
                if (move_h > 0 && !m_FacingRight)
                {
                    // ... flip the player.
                    Flip();
                }
                // Otherwise if the input is moving the player left and the player is facing right...
                else if (move_h < 0 && m_FacingRight)
                {
                    // ... flip the player.
                    Flip();
                }
            }
        }

        // Above a ladder and moving down: make the body kinematic and step down onto it
        if (ladder_below && move_v < 0 && !m_climb)
        {
            // The 0.2-unit step down repeats on each call until Ladder's trigger sets m_climb and
            // ends this branch.
            m_Rigidbody2D.isKinematic = true;
            transform.Translate(0, -0.2f, 0);
        }


    }


    /// <summary>
    /// Negating the x scale also mirrors children such as GroundCheck. m_FacingRight must change
    /// with it, or the next move flips back.
    /// </summary>
    private void Flip()
    {
        // Switch the way the player is labelled as facing.
        m_FacingRight = !m_FacingRight;

        // Multiply the player's x local scale by -1.
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
    }
}
