/*
 * Waits two seconds after Start, then begins loading the "exterior" scene asynchronously without
 * waiting for it to finish.
 */
using UnityEngine;
using System.Collections;

public class LoadExterior : MonoBehaviour {

	public void Start () {
		StartCoroutine (LoadExteriorLevel());
	}


	public IEnumerator LoadExteriorLevel () {
		yield return new WaitForSeconds (2.0f);
	   	Application.LoadLevelAsync("exterior");
	}
}
