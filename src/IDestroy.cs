/*
 * Exposes a public method that destroys this component's own game object.
 */
using UnityEngine;

public class IDestroy : MonoBehaviour
{
    public void Destroy()
    {
        Destroy(gameObject);
    }
}
