/*
 * Maps keyboard keys to PlayerControl.Instance actions each frame unless isControlDisabled is set.
 * Arrow keys move and duck, X dashes, Space jumps and S shoots.
 */
using UnityEngine;

public class KeyBoardInput : MonoBehaviour
{

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

        if (PlayerControl.Instance.isControlDisabled)
            return;


        // GetKey fires on every held frame, so these calls repeat; the GetKeyUp checks below fire
        // once on release to end each action.
        if (Input.GetKey(KeyCode.RightArrow))
        {
            PlayerControl.Instance.OnMoveRight();
        }

        if (Input.GetKey(KeyCode.LeftArrow))
        {
            PlayerControl.Instance.OnMoveLeft();
        }

        if (Input.GetKey(KeyCode.DownArrow))
        {
            PlayerControl.Instance.Duck();
        }

        if (Input.GetKeyUp(KeyCode.DownArrow))
        {
            PlayerControl.Instance.OutDuck();
        }

        if (Input.GetKeyUp(KeyCode.LeftArrow))
        {
            PlayerControl.Instance.OutMoveLeft();
        }

        if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            PlayerControl.Instance.OutMoveRight();
        }


        // Dash and Jump use GetKeyDown, which fires once per press.
        if (Input.GetKeyDown(KeyCode.X))
        {
            PlayerControl.Instance.Dash();
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            PlayerControl.Instance.Jump();
        }


        // Shooting repeats on every held frame with isHoldingShoot set; release destroys the
        // object named Shooting_FX, clears the flag and returns to idle.
        if (Input.GetKey(KeyCode.S))
        {
            PlayerControl.Instance.isHoldingShoot = true;
            PlayerControl.Instance.Shoot();
        }

        if (Input.GetKeyUp(KeyCode.S))
        {
            Destroy(GameObject.Find("Shooting_FX"));
            PlayerControl.Instance.isHoldingShoot = false;
            PlayerControl.Instance.Idle();
        }





    }



}
