/*
 * Mushroom enemy that pops out to fire poison clouds. Its coroutine tries every 6 seconds while
 * canAttack is set, and Attack fires at most once per 10 seconds. The attached Enemy can take
 * damage while popped out. BackState, run 0.8 seconds after Idle, makes it invulnerable again as
 * it hides.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class mushroom : MonoBehaviour
{
    Animator _anim;
    public GameObject poisonCloudObj;
    public bool canAttack;
    public float AttackTimer;

    // Start is called before the first frame update
    void Start()
    {
        _anim = GetComponent<Animator>();

        StartCoroutine(AttackCourtine());
    }

    IEnumerator AttackCourtine()
    {
        while (true)
        {
            yield return new WaitForSeconds(6);

            if (canAttack)
            {
                GetComponent<Enemy>().canTakeDmg = true;

                _anim.Play("mushroom_popout");
            }
        }
    }

    public void Attack()
    {
        if (Time.time - AttackTimer > 10 || AttackTimer == 0)
        {
            GetComponent<Enemy>().canTakeDmg = true;

            _anim.Play("mushroom_popout");

            AttackTimer = Time.time;
        }
    }

    void LunchPoisonCloud()
    {
        GetComponent<Enemy>().canTakeDmg = true;

        GameObject poison = Instantiate(poisonCloudObj, transform.GetChild(0).transform);

        // The cloud is spawned at the first child, then detached so it moves on its own, and
        // scaled to a fixed size.
        poison.transform.parent = null;
        poison.transform.localScale = new Vector3(0.01203724f, 0.01203724f, 0.01203724f);
    }

    void Idle()
    {
        GetComponent<Enemy>().canTakeDmg = true;

        _anim.Play("mushroom_idle");

        Invoke("BackState", .8f);
    }

    void BackState()
    {
        GetComponent<Enemy>().canTakeDmg = false;

        _anim.Play("mushroom_popout_reverse");
    }

}
