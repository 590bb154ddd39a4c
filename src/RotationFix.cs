using UnityEngine;

/*
 *  Keeps its object's rotation as it was at start while enabled, so a label does not turn with
 *  the body it is attached to.
 */
public class RotationFix : MonoBehaviour {

	Quaternion rotation;

	void Awake () {
		rotation = transform.rotation;
	}

	void LateUpdate () {
		transform.rotation = rotation;
	}
}
