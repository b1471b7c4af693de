/*
 * Animation event handler: foot 0 sets stepL, and any other number sets stepR.
 */
using UnityEngine;

public class footsteps : MonoBehaviour
{
	public bool stepL = false;
	public bool stepR = false;
	
	public void OnFootStrike (int footNum) {if (footNum == 0) stepL = true; else stepR = true;}
}
