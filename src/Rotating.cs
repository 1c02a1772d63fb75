/*
 * Spins this object about Z at rotationsPerMinute; 6 degrees per second is one turn per minute.
 */
using UnityEngine;

public class Rotating : MonoBehaviour
{
    public float rotationsPerMinute;
    void Start()
    {
        
    }

    void Update()
    {
        transform.Rotate(0f, 0f, 6f * rotationsPerMinute * Time.deltaTime);
    }
}
