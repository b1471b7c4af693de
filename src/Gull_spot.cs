/*
 * Keeps a shared landing centre on the shore for the gulls. Every 10 seconds it moves the centre
 * with a 50% chance. Every second it also moves it if the avatar has come within 10 units. A new
 * centre lies 30 to 40 units along z from the avatar, at the shore's x and y. GullHasLanded
 * rotates the shore helper randomly and raises the landing spot's z with the landed count;
 * Gull_soar reads that z as its landing chance.
 */
using UnityEngine;

public class Gull_spot : MonoBehaviour {
	public Transform	landingCenterT;
	public Transform	landingShoreT, landingSpotT;
	public Transform 	avatarT, shoreT;
	public float		landedCount;
	
	private float			randomDistance;
	private Vector3			shoreSpot, spot1, spot2;
	
	public void Start () {
		InvokeRepeating ("MoveLandingCenter", 10, 10);
		InvokeRepeating ("CorrectLandingCenter", 1, 1);
	}	
	
	public void MoveLandingCenter () {
		if (Random.value < 0.5f) NewLandingCenter ();
	}
	
	public void NewLandingCenter () {																					//new landing position
		shoreSpot = shoreT.position;																					//landing position at the shore
		
		randomDistance = Random.Range (30.0f, 40.0f);
		spot1 = new Vector3(shoreSpot.x, shoreSpot.y, avatarT.position.z + randomDistance);								//far from the shore
		spot2 = new Vector3(shoreSpot.x, shoreSpot.y, avatarT.position.z - randomDistance);		
		if (Vector3.Distance (avatarT.position, spot1) > Vector3.Distance (avatarT.position, spot2)) {					//farthest from avatar
			landingCenterT.position = spot1;
		} else {
			landingCenterT.position = spot2;
		}
		
		// Resetting z to 0.1 restarts the landing chance at its low starting value.
		landingSpotT.localPosition = new Vector3(0, 0, 0.1f);															//landingSpot z-position: far from shore
				
		landedCount = 0;																								//no gulls landed
	}
	
	public void CorrectLandingCenter () {
		if (Vector3.Distance (avatarT.position, landingCenterT.position) <  10) NewLandingCenter ();
	}	
	
	public void GullHasLanded () {
		var randomAngle = Random.Range (0.0f, 360.0f);									//the landings will be more dispersed
		var newAngle = landingShoreT.localEulerAngles;
		newAngle.y = randomAngle;
		landingShoreT.localEulerAngles = newAngle;										//sets landingShoreT rotation
		
		landedCount += 1;																
		// For example, three landings give a z of 0.6.
		var newZ = landedCount *0.2f;
		var newLPosition = landingSpotT.localPosition;
		newLPosition.z = newZ;
		landingSpotT.localPosition = newLPosition;
	}
	
	public void GullHasLeft () {
		// Only the count drops here; the landing spot's z keeps its old value until the next
		// landing or reset.
		landedCount -= 1;
	}

}
