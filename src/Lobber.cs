/*
 * Lobber attack timing: Attack plays lobber_attack at most once every 10 seconds. Each shot fires
 * the child LobberSeedShooter, and the first shot also starts a loop that replays the attack every
 * shootInterval while canAttack is set.
 */
using System.Collections;
using UnityEngine;

public class Lobber : MonoBehaviour
{
    public bool canAttack;

    public float shootInterval;
    public float AttackTimer;

    bool isAttackLooping;

    void Shoot()
    {
        transform.GetChild(0).GetComponent<LobberSeedShooter>().Shoot();
        // The first shot starts the repeating attack loop; later shots leave that one loop running.
        if (!isAttackLooping)
        {
            isAttackLooping = true;
            StartCoroutine(AttackCourtine());
        }
    }

    IEnumerator AttackCourtine()
    {
        while (true)
        {
            yield return new WaitForSeconds(shootInterval);

            if (canAttack)
            {
                GetComponent<Animator>().Play("lobber_attack");
            }
        }
    }

    public void Attack()
    {
        // AttackTimer 0 means no attack yet; example: a timer of 12 at time 25 gives 13 > 10, so
        // the attack plays.
        if (Time.time - AttackTimer > 10   || AttackTimer == 0)
        {
            AttackTimer = Time.time;

            GetComponent<Animator>().Play("lobber_attack");
        }
    }
}
