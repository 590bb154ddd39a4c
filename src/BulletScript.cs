/*
 * Moves a projectile along its local up axis each frame and deactivates it once it is farther than
 * range from where it was enabled, or when it hits a wall or a target of another team tag. The 2D
 * trigger path deals damage through master, the 3D path through aimaster.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour
{

	public float speed;
	public float range;
	public bool AI;
	public bool fake;
	public PlayerController master;
	public PlayerAI aimaster;
	public Vector3 startPos;
	// Use this for initialization
	void OnEnable ()
	{
		// Recorded on every enable, so a reused bullet measures range from its new spawn point.
		startPos = transform.position;
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!AI) {
			transform.position += transform.up * Time.deltaTime * speed;
		} else {
			transform.position += transform.up * Time.deltaTime * speed;
		}
		if (Vector3.Distance (startPos, transform.position) > range) {
			gameObject.SetActive (false);
		}

	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.gameObject != master) {
			if (other.gameObject.CompareTag ("TeamA") || other.gameObject.CompareTag ("TeamB")) {
				// A target with the shooter's own tag is passed through; fake bullets still vanish
				// on hitting an enemy but deal no damage.
				if (!master.CompareTag (other.gameObject.tag)) {
					if (!fake) {
						master.ShootEnemy (master.damage, other.gameObject);
					}
					gameObject.SetActive (false);
				}
			}
			if (other.gameObject.CompareTag ("Wall")) {
				gameObject.SetActive (false);
			}
		}

	}

	void OnTriggerEnter (Collider other)
	{

		if (other.gameObject != aimaster) {
			if (other.gameObject.CompareTag ("TeamA") || other.gameObject.CompareTag ("TeamB") || other.gameObject.CompareTag ("Team0") || other.gameObject.CompareTag ("Team1") || other.gameObject.CompareTag ("Team2") || other.gameObject.CompareTag ("Team3") || other.gameObject.CompareTag ("Team4") || other.gameObject.CompareTag ("Team5")) {

				Debug.Log ("hitting it");
		
				if (!aimaster.CompareTag (other.gameObject.tag)) {
					Debug.Log ("hitting");
					aimaster.ShootEnemy (aimaster.damage, other.gameObject);
					gameObject.SetActive (false);
				}

			}
		}
		if (other.gameObject.CompareTag ("Wall")) {
	
			gameObject.SetActive (false);
				
		}
	}
}
