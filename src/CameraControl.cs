using UnityEngine;
using UnityEngine.Networking;

public class CameraControl : MonoBehaviour
{

	public Transform myTransform;
	public bool AI;
	public static Transform myPlayer;
	public float speed;
	
	
	// Use this for initialization
	void Awake ()
	{
		myTransform = transform;
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		FollowPlayer ();
	}

	void FollowPlayer ()
	{
		// No player assigned yet: the camera stays put.
		if (myPlayer == null)
			return;
		if (!AI) {
			// z -10 keeps the 2D camera in front of the sprites.
			myTransform.position = new Vector3 (myPlayer.position.x, myPlayer.position.y, -10);
		} else {
			// 3D view looks down from a fixed height of 20, following x and z.
			myTransform.position = new Vector3 (myPlayer.position.x, 20, myPlayer.position.z);
		}
	}
}
