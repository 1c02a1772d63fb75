/*
 * When the seed enters an Edge-tagged trigger named Ground or containing lobber_seed_hit, it
 * spawns a detached hit effect at a fixed scale, plays the explosion sound and destroys itself;
 * other edges are ignored.
 */
using UnityEngine;

public class LobberSeed : MonoBehaviour
{
    public GameObject SeedOnHitFX;
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Edge")
        {
            if (col.name == "Ground" || col.name.Contains("lobber_seed_hit"))
            {
                GameObject fx = Instantiate(SeedOnHitFX, transform);

                fx.transform.parent = null;
                fx.transform.localScale = new Vector3(0.01239805f, 0.01239805f, 0.01239805f);
                SoundManager.Instance.lobber_explosion.Play();

                Destroy(gameObject);
            }
        }
    }
}
