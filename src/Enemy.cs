/*
 * Shared enemy health and hit handling. TakeDmg flashes the sprite material, schedules OutDmg to
 * clear the flash after 0.2 seconds, and subtracts health only while the collider's bounds lie in
 * the main camera's view; objects whose name contains BlobRunner melt instead. Die plays a sound,
 * lowers per-part counters in ValuesTracker, spawns death FX, counts the kill in ResultManager,
 * and then destroys the object or switches to a death animation.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    [Header("Enemy Attributes")]
    [Space(10)]
    public float Health;
    public bool isActive;
    public bool gotDeathAnimation;
    public GameObject deathObj;
    SpriteRenderer sprite;
    public GameObject DeathFx;

    [Header("Flash Setting")]
    [Space(10)]
    public float flashAmount;
    public bool canGetHit;
    public bool isTakingDmg;
    public bool canTakeDmg = true;
    
    // Start is called before the first frame update
    void Start()
    {
        // The flashing material is taken from the parent when this object has no SpriteRenderer
        // itself.
        if (GetComponent<SpriteRenderer>() == null)
        {
            sprite = transform.parent.GetComponent<SpriteRenderer>();
        }
        else
        {
            sprite = GetComponent<SpriteRenderer>();
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "bullet")
        {
            sprite.material.SetFloat("_FlashAmount", 0);
        }
    }

    public void TakeDmg(float _dmg)
    {
        // When damage is disabled the hit has no effect at all, not even a flash.
        if (!canTakeDmg) return;

        sprite.material.SetFloat("_FlashAmount", flashAmount);
        isTakingDmg = true;

        Invoke("OutDmg", .2f);

        Plane[] planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);

        // Off-screen enemies still flash but lose no health.
        if (GeometryUtility.TestPlanesAABB(planes, gameObject.GetComponent<Collider2D>().bounds))
        {
            canGetHit = true;
        }else
        {
            canGetHit = false;
        }

        if (gameObject.name.Contains("BlobRunner"))
        {
            if (!canGetHit) return;

            GetComponent<BlobRunner>().Melt();

            // Melt runs once, because later hits return at the top unless canTakeDmg is set again.
            canTakeDmg = false;
            return;
        }

        if (canGetHit)
        {
            Health -= _dmg;
        }
        

        // Example: Health 3 hit for 5 drops to -2, is clamped to 0, and Die runs.
        if (Health <= 0)
        {
            Health = 0;
            Die();
        }

    }

    void OutDmg()
    {
        // Pending OutDmg calls can overlap; whichever runs first while the flag is set clears the
        // flash, and the others return here.
        if (!isTakingDmg) return;
        

        sprite.material.SetFloat("_FlashAmount", 0);
        isTakingDmg = false;
    }

    void Die()
    {
        if (gameObject.name.Contains("flowergrunt"))
        {
            SoundManager.Instance.flowergrunt_death.Play();
        }

        if (gameObject.name.Contains("Mushroom"))
        {
            SoundManager.Instance.flowergrunt_death.Play();
        }
        

        if (gameObject.name == "flowergrunt_PART_01")
        {
            ValuesTracker.Instance.PART_01_FLOWERGRUNT_COUNT--;
        }

        if (gameObject.name == "flowergrunt_PART_02")
        {
            ValuesTracker.Instance.PART_02_FLOWERGRUNT_COUNT--;
        }

        if (gameObject.name == "flowergrunt_PART_04")
        {
            ValuesTracker.Instance.PART_04_FLOWERGRUNT_COUNT--;
        }

        if (gameObject.name == "flowergrunt_PART_05")
        {
            ValuesTracker.Instance.PART_05_FLOWERGRUNT_COUNT--;
        }

        if (DeathFx != null)
        {
            GameObject deathFx = Instantiate(DeathFx, transform);
            // Detaching lets the effect outlive the enemy; its scale is reset to one once it is no
            // longer under the parent's scale.
            deathFx.transform.parent = null;
            deathFx.transform.localScale = Vector3.one;
        }
        


        ResultManager.enemiesKilled++;


        if (!gotDeathAnimation)
        {
            Destroy(gameObject);
        }
        else
        {
            isActive = false;
            canGetHit = false;
            canTakeDmg = false;

            if (deathObj != null)
            {
                deathObj.SetActive(true);
                Destroy(gameObject);
            }

            GetComponent<Animator>().Play("death");           
        }
        

    }

    

    void Destroy()
    {
        ResultManager.enemiesKilled++;
        Destroy(gameObject);
    }
}
