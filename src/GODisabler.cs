/*
 * Deactivates its object deadtime seconds after each enable, so a re-enabled object gets a fresh
 * timer.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class GODisabler : MonoBehaviour {
	public float deadtime;
	
	void OnEnable () {
		StartCoroutine (Disabler());
	}
	
	// Use this for initialization
	void Start () {
		
	}
	IEnumerator Disabler(){
	
		yield return new WaitForSeconds(deadtime);

		gameObject.SetActive(false);
	
	}
}
