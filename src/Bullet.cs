/*
 * Moves a projectile along its local right axis every frame and raycasts ahead for Enemy-tagged
 * colliders, skipping any whose name contains "None_Hit". On a hit it snaps to the hit point,
 * spawns the hit effect unless the target is an already-melted BlobRunner, deals 0.6 damage when
 * an Enemy component exists, and destroys itself.
 */
using UnityEngine;

/// <summary>
/// bullet in forest
/// </summary>
public class Bullet : MonoBehaviour
{

	Rigidbody2D _rb;


	[Header("Bullet Attributes")]
	[Space(10)]
	public float speed;
	public float distance;
	public GameObject BulletOnHit_FX;
	bool surfaceContact;

	void Start ()
	{
		
	}

	void Update ()
	{
		// The step is not scaled by Time.deltaTime, so speed is distance per frame.
		transform.Translate (Vector2.right * speed);
		if (surfaceContact)
		{
			return;
		}
		RaycastHit2D hit = Physics2D.Raycast (transform.position, transform.right, distance);
		if (hit.collider != null)
		{
			if (hit.collider.name.Contains ("None_Hit"))
			{ 
				// do nothing

			} else if (hit.collider.tag == "Enemy")
			{
				transform.position = hit.point;

				//blob feature
				if (hit.collider.name.Contains ("BlobRunner") && !hit.collider.name.Contains ("HitBox"))
				{
					if (!hit.collider.GetComponent<BlobRunner> ().isMelted)
					{
						GameObject Bullet_Hit_FX = Instantiate (BulletOnHit_FX, transform);
						// Unparenting keeps the effect alive after the bullet is destroyed.
						Bullet_Hit_FX.transform.parent = null;
					}
				} else
				{
					GameObject Bullet_Hit_FX = Instantiate (BulletOnHit_FX, transform);
					Bullet_Hit_FX.transform.parent = null;
				}

				Enemy _Enemy = hit.collider.gameObject.GetComponent<Enemy> ();
				if (_Enemy != null)
				{
					_Enemy.TakeDmg (0.6f);
				}
				surfaceContact = true;

				Destroy (gameObject);
			}
		}
	}
}
