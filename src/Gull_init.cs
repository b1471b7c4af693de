/*
 * Holds three appearance objects for a gull and snaps the gull onto the floor on Start. Appearance
 * shows the standing object for 0, the flapping object for 1 and the soaring object for any other
 * value.
 */
using UnityEngine;

public class Gull_init : MonoBehaviour {
	public GameObject	soarO, standO, flapO;
	public LayerMask	floorMask;

	public void Start () {
		OnFloor ();
	}
	
	public void Update () {
	
	}
	
	public void Appearance (int ID) {
		// All three objects are switched off first so that only one is visible.
		soarO.SetActiveRecursively(false);
		flapO.SetActiveRecursively(false);
		standO.SetActiveRecursively(false);
		if (ID == 0) standO.SetActiveRecursively(true);
		else if (ID == 1) flapO.SetActiveRecursively(true);	
		else soarO.SetActiveRecursively(true);
	}

	public void OnFloor () {		//spot on floor
		var startPosition = transform.position + new Vector3(0,2,0);
		RaycastHit hit;
		// The ray starts 2 units up and reaches 4, so it finds floor within 2 units above or
		// below; on a miss the position is unchanged.
		if (Physics.Raycast (startPosition, new Vector3 (0,-1,0), out hit, 4.0f, floorMask)) transform.position = hit.point;
	}

}
