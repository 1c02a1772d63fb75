/*
 * Static player-death event; RaisePlayerDeath calls every subscriber and does nothing when there
 * are none.
 */
using UnityEngine;

public class IPlayerState : MonoBehaviour
{
    public delegate void OnPlayerDeath();
    public static event OnPlayerDeath onPlayerDeath;

    public static void RaisePlayerDeath()
    {
        if (onPlayerDeath != null)
        {
            onPlayerDeath();
        }
    }
}
