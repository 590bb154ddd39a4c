using UnityEngine;

public class Splash : MonoBehaviour {

	// Set when an online match has ended.
	public static bool gameover;
}
