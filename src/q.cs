/*
 * Waits two seconds after Start, then begins loading the "interior" scene asynchronously without
 * waiting for it to finish.
 */
using UnityEngine;
using System.Collections;

public class q : MonoBehaviour {

	public void Start () {
		StartCoroutine (LoadInterior());
	}

	//load interior

	public IEnumerator LoadInterior () {
		yield return new WaitForSeconds (2);
	   	Application.LoadLevelAsync("interior");
	}
}
