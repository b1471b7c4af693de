using UnityEngine;

public class Gull_land : MonoBehaviour {
	public Transform		landingSpotT, helperT;					//the spot is defined by its position; localposition = 0
	public LayerMask		floorMask;
	public Gull_spot		spotS;

	private Gull_behaviour	behaveS;
	
	private Transform		gullT;	
	private Vector3			standingPosition;
	private float			landDirection, lerpSpeed;
	
	private float			distanceToSpot;
	private bool			landing, settling;


	public void Awake () {
		gullT = transform;
		behaveS = GetComponent<Gull_behaviour>();
	}

	/// <summary>
	/// If the ray misses, standingPosition keeps its previous value.
	/// </summary>
	public void Go () {
		RaycastHit hit;
		if (Physics.Raycast (landingSpotT.position + new Vector3(0,2,0), new Vector3 (0,-1,0), out hit, 4, floorMask))		//position in the floormask
			standingPosition = hit.point;
		// helperT is only used to read the heading toward the landing point.
		helperT.LookAt (standingPosition);																					//turn into the right direction
		landDirection = helperT.eulerAngles.y;
		// Reserving the spot at the start of the landing moves the landing spot on for the next
		// gull.
		spotS.GullHasLanded();
		lerpSpeed = 1;
		landing = true;
		settling = false;
		enabled = true;
	}
	
	public void Ho () {
		enabled = false;
	}
	
	public void Update () {
		Landing();
	}

	public void Landing () {
		// Lerping by a frame fraction slows the approach as the gull nears the spot; lerpSpeed 4
		// shortens the tail.
		gullT.position = Vector3.Lerp (gullT.position, standingPosition, Time.deltaTime * lerpSpeed);						//fly to spot

		var newAngle = Mathf.LerpAngle (gullT.eulerAngles.y, landDirection, Time.deltaTime * lerpSpeed);					//turn
		var newAngles  = gullT.eulerAngles;
		newAngles.y = newAngle;
		gullT.eulerAngles = newAngles;
		
		distanceToSpot = Vector3.Distance (gullT.position, standingPosition);												//distance to landing point
		if (landing && distanceToSpot < 0.3f) {
			lerpSpeed = 4;								//when near the landing spot: increase lerp speed to finish the motion quickly...
			landDirection = Random.Range (265f, 275f);	//not forgetting to turn around against the wind
			landing = false;
			settling = true;											//'settling' is the second half of the landing turn
		}																
			
		// Landed is sent once, because settling is cleared in the same step.
		if (settling && distanceToSpot < 0.05f) {			//when the gull has found its standing position: 
			settling = false;
			behaveS.Landed();								//message to Gull_behaviour
		}
	}

}
