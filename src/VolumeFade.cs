/*
 * Starts the attached audio silent and raises its volume by fadeSpeed per second. It stops at
 * targetVolume: 0.1 per second to 1 takes ten seconds.
 */
using UnityEngine;

public class VolumeFade : MonoBehaviour
{
	public float targetVolume = 1.0f;
	public float fadeSpeed = 0.1f;
	
	public void Start () {
		audio.volume = 0;
		audio.Play();
	}
	
    public void Update () {
		audio.volume = audio.volume + Time.deltaTime * fadeSpeed;
   		if (audio.volume >= targetVolume)
   		{
			audio.volume = targetVolume;
			enabled = false;
		}
	}
}
