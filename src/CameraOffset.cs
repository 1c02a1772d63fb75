using UnityEngine;

public class CameraOffset : MonoBehaviour
{
    public float offset;

    /// <summary>
    /// Requires Camera.main to have a CameraFollow. Only Player-tagged objects trigger it.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {

            //we should simply change offset in camera follow


            Camera.main.GetComponent<CameraFollow>().UpateOffset(offset);

        }
    }

}
