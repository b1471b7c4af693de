/*
 * Drives a mirror camera and two camera-following objects so the floor seems to reflect the scene.
 * The mirror is shown only when the avatar is near the shore line. The object is destroyed
 * outright at low quality settings. LateUpdate places the mirror plane on the floor under the
 * current camera. It turns the mirror camera to match the main camera's angles. Update, unless
 * always is set, turns the mirror camera and projector on or off and sets the projector's opacity
 * from the avatar's distance to the shore.
 */
using UnityEngine;

public class Reflections : MonoBehaviour
{
	public GameObject mainCamera;
	public GameObject mirrorCamera;
	
	public Transform mirrorPlaneT;
	public Transform projectorT;
	public LayerMask floorLayer;
	public Transform wetMaskT;
	public Transform shoreLineT;
	public Transform avatarT;
	public Projector projector;
	
	private Transform myT;
	public Transform camT;
	private Transform mirrorT;
	private RaycastHit hit;
	private Camera mirrorCam;
	public bool always = false;

	public void Awake ()
	{
		// if graphics quality is too low, the mirror should be destroyed / inactived.
		int qualityLevel = QualitySettings.GetQualityLevel(); //0 : low, 1 : medium, ... and so forth
		// Below quality level 3 the object is destroyed in Awake, so none of the other methods
		// run.
		if (qualityLevel < 3)
		{
			enabled = false;
			Destroy (gameObject);
		}
		else
		{
			myT = transform;
			camT = mainCamera.transform;
			mirrorT = mirrorCamera.transform;
			mirrorCam = mirrorCamera.camera;
		}
	}
	
	public void LateUpdate ()
	{
		// This casts straight down for up to 4 units, and only onto floorLayer. The mirror
		// camera's local height is set to the floor distance.
		if (Physics.Raycast (camT.position, new Vector3(0,-1,0), out hit, 4, floorLayer))
		{
			mirrorPlaneT.position = hit.point;
			float distance = hit.distance;
			Vector3 posD = mirrorT.localPosition;
				posD.y = distance;
			mirrorT.localPosition = posD;
		}
		// borderless light square
		projectorT.position = camT.position;
		float eularX = camT.eulerAngles.x;
		Vector3 projAngles = projectorT.eulerAngles;
			projAngles.x = eularX;
			projectorT.eulerAngles = projAngles;
		float eularY = camT.eulerAngles.y;
		projAngles = projectorT.eulerAngles;
			projAngles.y = eularY;
			projectorT.eulerAngles = projAngles;
		// the big mask
		if (wetMaskT)
		{
			wetMaskT.position = camT.position;
			float eularWX = camT.eulerAngles.x;
			Vector3 maskAngles = wetMaskT.eulerAngles;
				maskAngles.x = eularWX;
				wetMaskT.eulerAngles = maskAngles;
			float eularWY = camT.eulerAngles.y;
			maskAngles = wetMaskT.eulerAngles;
				maskAngles.y = eularWY;
				wetMaskT.eulerAngles = maskAngles;
		}
		
		// hit is a field, so if this frame's raycast misses, the plane uses the normal from the
		// last hit.
		mirrorPlaneT.up = -hit.normal;
		// Sets z to 2z minus 180. For example, 90 becomes 0 and 180 stays 180.
		float planeZ = mirrorPlaneT.eulerAngles.z + ((mirrorPlaneT.eulerAngles.z)-180);
		Vector3 planeAngles = mirrorPlaneT.eulerAngles;
			planeAngles.z = planeZ;
			mirrorPlaneT.eulerAngles = planeAngles;
		
		float mirrorX = camT.eulerAngles.x;
		Vector3 mirrorAngles = mirrorT.localEulerAngles;
			mirrorAngles.x = mirrorX;
			mirrorT.localEulerAngles = mirrorAngles;
		// The mirror camera copies the camera's pitch but negates its yaw and roll.
		float mirrorY = -camT.eulerAngles.y;
		mirrorAngles = mirrorT.localEulerAngles;
			mirrorAngles.y = mirrorY;
			mirrorT.localEulerAngles = mirrorAngles;
		float mirrorZ = -camT.eulerAngles.z;
		mirrorAngles = mirrorT.localEulerAngles;
			mirrorAngles.z = mirrorZ;
			mirrorT.localEulerAngles = mirrorAngles;
	}
	
	public void Update ()
	{
		// With always set, AdjustMirror is skipped and the mirror camera and projector keep their
		// current enabled state.
		if(!always)AdjustMirror();
	}
	
	public void AdjustMirror ()
	{
		float distance = Mathf.Abs(shoreLineT.position.x - avatarT.position.x);
		mirrorCam.enabled = distance < 10f;
		projector.enabled = mirrorCam.enabled;
		if (mirrorCam.enabled)
		{
		// The opacity is half of one minus distance over 10. For example, a distance of 4 gives
		// 0.3.
		float opacity = Mathf.Clamp01(1f - distance/10f) * 0.5f;
		Color mColor = projector.material.color;
			mColor.a = opacity;
			projector.material.color = mColor;
		}
	}
	
	/// <summary>
	/// Points the floor raycast and the angle copying at another camera.
	/// </summary>
	public void SetCamera (Transform cameraT) {camT = cameraT;}
}
