/*
 * Static input state that on-screen controls set through the instance methods and that GetAxis and
 * GetButtonDown read in place of Unity's Input.
 */
using UnityEngine;

public class MyInput : MonoBehaviour {

	public static float v;
	public static float h;
	public static bool btn_jump;
	
	void Start () {
	
	}

    void Update()
    {

    }

    public void SetH(float value)
    {
        h = value;
    }

    public void SetV(float value)
    {
        v = value;
    }

    public void SetButtonJump(bool value)
    {
        btn_jump = value;
    }

    /// <summary>
    /// Unknown axis names return 0.
    /// </summary>
    public static float GetAxis(string axis)
    {

        switch (axis)
        {
            case "Horizontal":
                return h;
            case "Vertical":
                return v;
        }

        return 0;
    }

    public static bool GetButtonDown(string button)
    {
        switch (button)
        {
            case "Jump":
                // The jump flag is cleared once read, so one press reports true a single time.
                bool pressed = btn_jump;
                btn_jump = false;
                return pressed;
        }

        return false;
    }
}
