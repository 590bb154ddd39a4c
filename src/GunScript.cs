/*
 * Sets a gun's damage, range, bullets and cooldown from gunID in Awake, replacing inspector
 * values; other IDs keep the inspector values, and ID 3 keeps its inspector cooldown.
 */
using UnityEngine;

public class GunScript : MonoBehaviour {
	public int damage;
	public int range;
	public int bullets;
	public int tier;
	public float cooldown;
	public int gunID;
	// Use this for initialization
	//0: pistol 1: shotgun 2: machine gun 3: Lightning gun

	void Awake () {
		//Pistol
		if (gunID == 0) {
			damage = 20;
			range = 5;
			bullets = 10;
			cooldown = 0.5F;
		} else if (gunID == 1) {
			damage = 10;
			range = 10;
			bullets = 20;
			cooldown = .1F;
		} else if (gunID == 2) {
			damage = 40;
			range = 5;
			bullets = 5;
			cooldown = 1F;
		} else if(gunID ==3 ){
			damage = 40;
			range = 20;
			bullets = 5;

		}
	}
}
