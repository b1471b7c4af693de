using UnityEngine;

public class CollisionSound : MonoBehaviour
	{
	public AudioSource pieceAudio;
	public float impactSoundThreshold = 0.5f;
	
	/// <summary>
	/// Stay fires every physics step while touching, so it plays only once the clip is over, and
	/// sustained contact above the threshold does not keep restarting it.
	/// </summary>
	void  OnCollisionStay(Collision collision)
	{
	if (!pieceAudio.isPlaying) PlayCollisionSound(collision);
	}
	
	void  OnCollisionEnter(Collision collision)
	{
	PlayCollisionSound(collision);
	}
	
	void  PlayCollisionSound ( Collision collision  )
	{
		if (collision.relativeVelocity.magnitude > impactSoundThreshold) {
			// Maps speed from the threshold up to 4x the threshold onto volume 0..1, clamped. With
			// 0.5, a speed of 1.25 gives 0.5, and 2 or more gives 1.
			var impactV = Mathf.InverseLerp(impactSoundThreshold, impactSoundThreshold*4, collision.relativeVelocity.magnitude);
			Debug.Log("table sound: " + impactV + " @ " + Time.time);
			pieceAudio.volume = impactV;
			pieceAudio.Play();
		}
	}

}
