using UnityEngine;

public class Spike : MonoBehaviour
{
    /// <summary>
    /// Only configuration fields.
    /// </summary>
    public Transform StartPoint;
    public Transform EndPoint;
    public float speed;

    // Start is called before the first frame update
    void Start()
    {

    }
}
