using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	/*
	 *  On-screen stick knob. Its drag events are wired in the scene; PlayerAI reads the knob's
	 *  offset from AncStartPos, the anchored position recorded at start.
	 */
	public class Joystick : MonoBehaviour
	{
		public Vector2 AncStartPos;

		void Start ()
		{
			AncStartPos = GetComponent<RectTransform> ().anchoredPosition;
		}
	}
}
