using UnityEngine;

public class AdScript : MonoBehaviour {

	// Set when a match starts.
	public static bool played;
}
