/*
 * Moves a gull that has taken off from a standing spot. Go records where it stood, picks a climb
 * target 2 to 12 units toward -x and 1 to 2.5 up, and sets a forward speed of 4 to 8. It also
 * starts a half-second poll for landing. Each frame it turns and drifts toward the climb target
 * until the heading settles, then flies ahead. It fades out near the view distance and wraps along
 * z. Ho stops the poll and the motion.
 */
using UnityEngine;

public class Gull_soar : MonoBehaviour {
	public Transform	avatarT;
	public Transform	landingCenterT;
	public Transform	landingSpotT;
	public Renderer		soaringGullR;
	
	private Gull_behaviour	behaveS;
	private Transform		gullT;
	private Vector3			standingPosition, mySpeedV, soarTarget;
	private float			targetAngle, myAngle;
	private bool			takingOff;
	private float			viewDistance = 100;	
	
	private float			flatDistanceToAvatar;
	

	public void Awake () {
		enabled = false;
		gullT = transform;
		behaveS = GetComponent<Gull_behaviour>();
	}
	
	public void Go () {
		standingPosition = gullT.position;
		var randomX = Random.Range (-12.0f, -2.0f);
		var randomY = Random.Range (1.0f, 2.5f);
		// Only x and y of this target matter, because TakeOff overwrites z with the gull's current
		// z each frame.
		soarTarget = standingPosition + new Vector3 (randomX, randomY, 0);
		mySpeedV = new Vector3 (0, 0, Random.Range (4.0f, 8.0f));
		takingOff = true;
		
		InvokeRepeating ("LookForLanding", 0.5f, 0.5f);
		enabled = true;
	}
	
	public void Ho () {
		CancelInvoke ("LookForLanding");
		enabled = false;
	}
	
	public void Update () {
		if (takingOff) TakeOff();
		Soar();
	}	
	
	public void TakeOff () {
		myAngle = gullT.localEulerAngles.y;
		if (Mathf.Abs(Mathf.DeltaAngle(myAngle, targetAngle)) > 0.1f) {
			var newAngle = Mathf.LerpAngle (myAngle, targetAngle, Time.deltaTime);
			var newAngles  = gullT.localEulerAngles;
			newAngles.y = newAngle;
			gullT.localEulerAngles = newAngles;
			
			soarTarget.z = gullT.position.z;
			// A factor of 0.1 times deltaTime makes the climb a slow drift compared with the turn.
			gullT.position = Vector3.Lerp (gullT.position, soarTarget, Time.deltaTime * 0.1f);
		}
		
		else {
			var newAngles2  = gullT.localEulerAngles;
			newAngles2.y = targetAngle;
			gullT.localEulerAngles = newAngles2;
			takingOff = false;
		}		
	}

	public void Soar () {
		gullT.Translate (mySpeedV * Time.deltaTime);		//fly
		flatDistanceToAvatar = Vector3.Distance (new Vector3(gullT.position.x, 0, gullT.position.z), new Vector3(avatarT.position.x, 0, avatarT.position.z));
		if (flatDistanceToAvatar > viewDistance-10) {
			var alpha = Mathf.Clamp01 ((viewDistance-flatDistanceToAvatar)*0.1f);
			var newAlpha = soaringGullR.material.color;
			newAlpha.a = alpha;
			soaringGullR.material.color = newAlpha;
		}
		
		// The wrap checks only z, so it applies when the gull has flown more than viewDistance
		// ahead of the avatar in +z, and puts it the same distance behind.
		if (gullT.position.z > avatarT.position.z + viewDistance) Zap();
	}

	public void Zap () {
		var newZ = avatarT.position.z - viewDistance;
		var newPosition  = gullT.position;
		newPosition.z = newZ;
		gullT.position = newPosition;
	}


	public void LookForLanding () {
		if (Vector3.Distance (landingCenterT.position, gullT.position) < 10) {
			// Gull_spot sets this z to landedCount times 0.2, after a reset value of 0.1. That
			// gives a 5% chance per poll at first and 20% after two landings. The gull must also
			// have started more than 5 units from the centre.
			if ((Random.value < landingSpotT.localPosition.z*0.5f) &&				//allow more landing with increasing landedCount
				(Vector3.Distance (standingPosition, landingCenterT.position) > 5.0f)) behaveS.StartLanding();
		}
	}

}
