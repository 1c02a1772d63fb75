/*
 * Maps the cross-platform Horizontal and Vertical axes to PlayerControl.Instance movement and
 * ducking each frame.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class MobileInput : MonoBehaviour
{

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

        var x = CrossPlatformInputManager.GetAxis("Horizontal");
        var y = CrossPlatformInputManager.GetAxis("Vertical");


        if (x > 0)
        {
            PlayerControl.Instance.OnMoveRight();
        }

        if (x < 0)
        {
            PlayerControl.Instance.OnMoveLeft();
        }

        // Both bounds hold only at -0.8 or below, so ducking starts there, while OutDuck runs
        // whenever y is -0.5 or above.
        if (y <= -.5f && y <= -.8f)
        {
            PlayerControl.Instance.Duck();
        }

        if (y >= -.5f)
        {
            PlayerControl.Instance.OutDuck();
        }

        // At x 0 both OutMoveLeft and OutMoveRight run, and pushing one way ends movement the
        // other way.
        if (x >= 0f)
        {
            PlayerControl.Instance.OutMoveLeft();
        }

        if (x <= 0f)
        {
            PlayerControl.Instance.OutMoveRight();
        }

    }



}
