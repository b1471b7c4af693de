/*
 * Deactivates the object on start if the quality index is below 3.
 */
using UnityEngine;

public class DisableInLowQuality : MonoBehaviour
	{
	
	void Start ()
	{
	var currentQualityLevel = QualitySettings.GetQualityLevel();
	if (currentQualityLevel < 3) {
		this.gameObject.active = false;
		}
		
	}

}
