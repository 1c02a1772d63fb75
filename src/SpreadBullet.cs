/*
 * Moves a projectile right every frame and raycasts ahead. Boss or Enemy colliders not named
 * "GameObject", "MF"-tagged ones, or objects named "Ground" stop it. It then spawns sparks at the
 * hit point, deals 0.4 damage to bosses or 1.5 to other Enemy holders, and destroys itself.
 * Otherwise, Invoke expires it after delayBeforeDestroy seconds.
 */
using UnityEngine;

/// <summary>
/// each taser bullet
/// </summary>
public class SpreadBullet : MonoBehaviour
{

	public float speed;
	
	public float distance;
	

	public float delayBeforeDestroy;
	public GameObject FX;

	void Start ()
	{
		Invoke ("Destroy" ,delayBeforeDestroy);
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.Translate (Vector2.right * speed);
		RaycastHit2D hit = Physics2D.Raycast (transform.position, transform.right, distance);
		if (hit.collider != null)
		{
			if ((hit.collider.tag == "Boss" && hit.collider.name != "GameObject") || (hit.collider.tag == "Enemy" && hit.collider.name != "GameObject") || (hit.collider.tag == "MF" || hit.collider.gameObject.name == "Ground"))
			{
				transform.position = hit.point;
				GameObject sparks = Instantiate (FX, transform);
				sparks.transform.parent = null;

				Enemy _Enemy = hit.collider.gameObject.GetComponent<Enemy> ();
				if (_Enemy != null)
				{
					if (hit.collider.tag == "Boss")
					{
						_Enemy.TakeDmg (0.4f);
					} else
					{
						_Enemy.TakeDmg (1.5f);
					}
				}

				Destroy (gameObject);
			}
		}
	}

	

	/// <summary>
	/// Invoke looks this method up by its string name, so renaming it breaks the timed expiry.
	/// </summary>
	void Destroy ()
	{
		GameObject sparks = Instantiate (FX, transform);
		sparks.transform.parent = null;
		Destroy (gameObject);
	}
}
