/*
 * Pressing R flips this object's renderer visibility on key release.
 */
using UnityEngine;

public class DevToggle : MonoBehaviour
	{
	
	void Update ()
	{
	if (Input.GetKeyUp("r")) { renderer.enabled = !renderer.enabled;}
	}

}
