/*
 * Sways the object's local x by up to 0.02 around its start position, in a sine with a period of
 * about 6.28 seconds.
 */
using UnityEngine;

public class SwingLight : MonoBehaviour
{
	private Transform myT;
	private Vector3 startPos;

	public void Start ()
	{
		myT = transform;
		startPos = myT.localPosition;
	}
	
	public void Update ()
	{
		float posX = startPos.x + Mathf.Sin(Time.time)*0.02f;
		Vector3 mPos = myT.localPosition;
		mPos.x = posX;
		myT.localPosition = mPos;
	}
}
