/*
 * Spawns an acorn at the attack point only while isActive is set and the base-layer animator state
 * is AttackAnim, then moves it under the object named AcornMaker; SetAcornFree sets isFlying on
 * the first child's Acorn.
 */
using UnityEngine;

public class AcornMakerManager : MonoBehaviour
{
    public Transform AcornMakerAttackPoint;
    public GameObject AcornMakerAcorn;

    public bool isActive;

    GameObject acorn;

    void SetAcornFree()
    {
        transform.GetChild(0).GetComponent<Acorn>().isFlying = true;
    }
    
    void SpawnAcorn()
    {
        if (!isActive)
        {
            return;
        }

        if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("AttackAnim"))
        {
            acorn = Instantiate(AcornMakerAcorn, AcornMakerAttackPoint);
            acorn.transform.parent = GameObject.Find("AcornMaker").transform;

        }
    }

}
