using UnityEngine;

public class FaceCamera : MonoBehaviour
	{
	
	Transform myCameraT;
	Transform myT;
	
	// Use this for initialization
	void Start ()
	{
	myT = transform;
	// Camera.main is cached once, so a later change of main camera is not followed.
	myCameraT = Camera.main.transform;
	}
	
	// Update is called once per frame
	void Update ()
	{	
	// Copies the camera's orientation rather than aiming at its position. Sprites stay parallel to
	// the view plane and share its roll.
	myT.LookAt( myT.position + myCameraT.rotation * Vector3.forward, myCameraT.rotation * Vector3.up );
	}
}
