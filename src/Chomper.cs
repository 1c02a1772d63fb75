/*
 * Drives a chomper's attack animation on a timer. Objects whose parent's name contains
 * Dark_Chomper use a coroutine, and all others use a fixed repeating Invoke. The bite sound plays
 * only while the collider is inside the main camera's view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Chomper : MonoBehaviour
{
    public float attackInterval;

    public float startInterval;

    public bool isRandom;

    void Start()
    {
        // Needs a parent transform, since the parent's name picks the mode.
        if (this.transform.parent.name.Contains("Dark_Chomper"))
        {
            StartCoroutine(AttackDark());
        }
        else
        {
            InvokeRepeating("Attack", startInterval, attackInterval);
        }
    }

    /// <summary>
    /// consecutive attacks instead of random in classic
    /// </summary>
    /// <returns></returns>
    IEnumerator AttackDark()
    {
        while(true)
        {
            // Waits alternate: with isRandom false at first, 1 second, then attackInterval, then 1
            // second again, with the flag flipped before each animation.
            if(isRandom)
            {
                yield return new WaitForSeconds(attackInterval);
            }
            else
            {
                yield return new WaitForSeconds(1.0f);
            }
            if(isRandom)
            {
                this.isRandom = false;
            }
            else
            {
                this.isRandom = true;
            }
            this.GetComponent<Animator>().Play("dark_acorn");
        }
    }

    void playBiteSound()
    {
        Plane[] cameraPlanes = GeometryUtility.CalculateFrustumPlanes(Camera.main);

        // Check if object is visible.
        if (GeometryUtility.TestPlanesAABB(cameraPlanes, this.gameObject.GetComponent<Collider2D>().bounds))
        {
            SoundManager.Instance.chomper_bite.Play();
        }
    }

    void Attack()
    {
        GetComponent<Animator>().Play("chomper_attack");
    }
}
