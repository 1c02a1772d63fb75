/*
 * Throws a seed toward the player with a physics force, through Shoot or the D key.
 */
using UnityEngine;

public class LobberSeedShooter : MonoBehaviour {

    public GameObject LobberSeed;
    public Vector2 shootForce;
    public float magicNumber;

    void Start() {

    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.D)) {
            Shoot();
        }
    }

    public void Shoot() {
        Transform player = GameObject.FindWithTag("Player").transform;
        float directionToThrow = Vector2.Distance(player.position, transform.position);
        // Distance becomes a signed horizontal force, negative when this object's x is not below
        // the player's: at x 5 with the player at x 2 and equal y, the x force is -3 times
        // magicNumber.
        directionToThrow = transform.position.x >= player.position.x ? directionToThrow * -1 : directionToThrow;

        GameObject seed = Instantiate(LobberSeed, transform);
        seed.transform.parent = null;
        seed.GetComponent<Rigidbody2D>().gravityScale = 1f;
        seed.GetComponent<Rigidbody2D>().AddForce(new Vector2(directionToThrow * magicNumber, shootForce.y));
    }



}
