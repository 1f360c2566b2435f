using UnityEngine;

[RequireComponent(typeof (PlatformerCharacter2D))]
public class Platformer2DUserControl : MonoBehaviour
{
    private PlatformerCharacter2D m_Character;
    private bool m_Jump;

    private void Awake()
    {
        m_Character = GetComponent<PlatformerCharacter2D>();
    }


    private void Update()
    {
        // Once set, m_Jump is held until FixedUpdate consumes it, so a press made between physics
        // steps still counts.
        if (!m_Jump)
        {
            if(!Application.isEditor)
                m_Jump = MyInput.GetButtonDown("Jump");
            else
                // Read the jump input in Update so button presses aren't missed.
                m_Jump = Input.GetButtonDown("Jump");
        }
    }


    private void FixedUpdate()
    {
        // Read the inputs.
        bool crouch = Input.GetKey(KeyCode.LeftControl);
        float h, v;
        if (!Application.isEditor)
        {
            h = MyInput.GetAxis("Horizontal");
            v = MyInput.GetAxis("Vertical");
        }
        else
        {
            h = Input.GetAxis("Horizontal");
            v = Input.GetAxis("Vertical");
        }
        // Pass all parameters to the character control script.
        m_Character.Move(h, v, crouch, m_Jump);
        // Cleared after every physics step, so a jump that could not happen then is dropped.
        m_Jump = false;
    }
}
