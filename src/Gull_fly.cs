/*
 * Flies a distant soaring gull around the avatar. Go picks a height of 5 to 8, a heading within 60
 * degrees of 0 or 180, and a forward speed of 3 to 7, then enables the component. Each frame it
 * first turns and climbs until the heading is within 0.1 degree of the target, then moves straight
 * ahead. It fades the gull out near the view distance and, past that distance, moves the gull to
 * the far side of the avatar.
 */
using UnityEngine;

public class Gull_fly : MonoBehaviour {
	public Transform avatarT;
	public Renderer soaringGullR;
	
	private Transform		gullT;
	private Vector3			mySpeedV;
	private float			targetY, targetAngle, myAngle;
	private bool			takingOff;
	private float			viewDistance = 100;

	private Vector3			zapVector, zappedVector;	
	private float			flatDistanceToAvatar;
	

	
	public void Awake () {
		// The gull stays idle until Go enables it.
		enabled = false;
		gullT = transform;
	}
	
	public void Go () {
		targetY = Random.Range(5.0f, 8.0f);
		targetAngle = Random.Range(-60.0f, 60.0f);
		if (Random.value < 0.5f) targetAngle += 180;
		
		mySpeedV = new Vector3 (0, 0, Random.Range(3.0f, 7.0f));
		takingOff = true;
		enabled = true;
	}
	
	public void Ho () {
		enabled = false;
	}
	
	public void Update () {
		if (takingOff) TakeOff();
		Fly();
	}	
	
	public void TakeOff () {
		myAngle = gullT.localEulerAngles.y;
		if (Mathf.Abs(Mathf.DeltaAngle(myAngle, targetAngle)) > 0.1f) {
			// Using deltaTime as the lerp factor closes a fixed share of the remaining angle each
			// frame, so the turn slows as it nears the target.
			var newAngle = Mathf.LerpAngle (myAngle, targetAngle, Time.deltaTime);
			var newAngles  = gullT.localEulerAngles;
			newAngles.y = newAngle;
			gullT.localEulerAngles = newAngles;
		
			var newY = Mathf.Lerp (gullT.position.y, targetY, Time.deltaTime*0.3f);
			var newPosition  = gullT.position;
			newPosition.y = newY;
			gullT.position = newPosition;
		}
		
		else {
			var newAngles2  = gullT.localEulerAngles;
			newAngles2.y = targetAngle;
			gullT.localEulerAngles = newAngles2;
			takingOff = false;
		}
			
	}
	
	public void Fly () {
		gullT.Translate (mySpeedV * Time.deltaTime);		//fly
		flatDistanceToAvatar = Vector3.Distance (new Vector3(gullT.position.x, 0, gullT.position.z), new Vector3(avatarT.position.x, 0, avatarT.position.z));
		if (flatDistanceToAvatar > viewDistance-10) {
			// For example, a flat distance of 95 gives alpha 0.5, and a distance of 100 or more
			// gives 0.
			var alpha = Mathf.Clamp01 ((viewDistance-flatDistanceToAvatar)*0.1f);
			var newAlpha = soaringGullR.material.color;
			newAlpha.a = alpha;
			soaringGullR.material.color = newAlpha;
		}
		
		if (flatDistanceToAvatar > viewDistance) Zap();
	}

	public void Zap () {
		zapVector = avatarT.position - gullT.position;
		// The gull is placed viewDistance away from the avatar, on the opposite side from where it
		// was, and keeps its height.
		zappedVector = avatarT.position + zapVector.normalized * viewDistance;
		zappedVector.y = gullT.position.y;
		gullT.position = zappedVector;
	}

}
