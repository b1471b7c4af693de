/*
 * Makes a gull hop or flutter up and back down. Hop or Fly stores the duration and starts
 * StartRise, which records the start height, picks a random peak and sets rising. Update then
 * moves the gull along a rise-and-fall curve. After the duration the coroutine clears rising and
 * snaps the gull back to its start height. A new call during a motion overwrites the shared timing
 * fields.
 */
using UnityEngine;
using System.Collections;

public class Gull_motion : MonoBehaviour {
	private Transform	gullT;
	private float		startTime, endTime, timeSpan;
	private bool		rising;
	private float		riseFactor, startY, topY, lerpFactor;

	public void Awake () {
		gullT = transform;
	}

	public void Update () {				//seagull hop motion
		if (rising) Rise();
	}

	public void Hop (float hopTime) {				//hop time: duration in seconds
		timeSpan = hopTime;
		StartCoroutine( StartRise (0.5f, 1.5f) );
	}
	public void Fly (float flyTime) {				//fly time: duration in seconds
		timeSpan = flyTime;
		StartCoroutine( StartRise (0.2f, 0.8f) );
	}

	public IEnumerator StartRise (float minY, float maxY) {
		startTime = Time.time;
		endTime = startTime + timeSpan;
		rising = true;
		startY = gullT.localPosition.y;
		topY = startY + Random.Range (minY, maxY);
		
		yield return new WaitForSeconds (timeSpan);
		rising = false;
		var newPosition = gullT.localPosition;
		// Rise stops before reaching the exact end time, so the height is set back to start
		// explicitly.
		newPosition.y = startY;					//make sure the seagull will return to starting position
		gullT.localPosition = newPosition; 
	}
	
	public void Rise () {
		riseFactor = ((Time.time - startTime)/timeSpan);				//0 <-> 1
		// For example, riseFactor 0 gives lerpFactor 1 (start height), 0.5 gives 0 (peak), and 1
		// gives 1 again.
		lerpFactor = Mathf.Abs (riseFactor - 0.5f) * 2;	//0 <-> 1 <-> 0, when riseFactor = 0.5
		var newY = Mathf.Lerp (topY, startY, lerpFactor);
		var newPosition = gullT.localPosition;
		newPosition.y = newY;
		gullT.localPosition = newPosition; 
	}

}
