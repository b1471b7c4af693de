/*
 * Runs the foam stage of a wave. Wave_init starts it with Go, and when the foam has faded, Update
 * ends it and calls HeadNot to begin the next approach. The foam's depth scale follows sin of a
 * value growing at 0.3 per second. It rises to a peak at about 5.2 seconds and then shrinks. One
 * second after Go, WetnessChecking tracks that peak and reports wetness once, on the first frame
 * after it.
 */
using System.Collections;
using UnityEngine;

public class Wave_FoamRelease : MonoBehaviour
{
	public Renderer foamR;
	public Transform foamT;
	public Transform headT;
	public Transform foamEndT;
	public LayerMask floorMask;
	public Wave_init initS;
	
	private Color foamColor;
	private float foamScale;
	private float growStep;
	public float foamScaleSin; // for beachWetness
	private RaycastHit hit;
	private Vector3 hitPoint;
	private Vector3 foamPos;
	private float foamAlpha;
	private float foamReach;
	private bool checkWetness;
	private Vector3 headPos;
	private GameObject headO;
	
	public int itemID = -1; // initial itemID
	public bool flooding = false;

	public void Awake ()
	{
		foamColor = foamR.material.color;
		headPos = headT.localPosition;
		headO = headT.gameObject;
		// The head stays hidden and Update stays off until Go starts a foam cycle.
		headO.SetActiveRecursively(false);
		itemID = -1;
		flooding = false;
		enabled = false;
	}
	
	public IEnumerator Go ()
	{
		foamR.material.color = foamColor;
		foamScale = 0;
		headT.localPosition = headPos;
		headO.SetActiveRecursively(true);
		growStep = 0.3f;
		foamReach = 0;
		foamScaleSin = 0;
		flooding = true;
		enabled = true;
		yield return new WaitForSeconds(1);
		checkWetness = true;
	}
	
	public void Ho ()
	{
		itemID = -1;
		flooding = false;
		enabled = false;
	}
	
	public void Update ()
	{
		FoamRelease();
		if (checkWetness) WetnessChecking();
	}
	
	public void FoamRelease ()
	{
		foamScale = foamScale + growStep * Time.deltaTime;
		float currentFoamSinScale = Mathf.Sin(foamScale);
		// flooding is true only while the sine is still rising.
		flooding = (currentFoamSinScale > foamScaleSin);
		foamScaleSin = currentFoamSinScale;
		foamT.localScale = new Vector3(1,1,foamScaleSin);
		float foamPosX = headT.position.x;
		Vector3 foamPosition = foamT.position;
			foamPosition.x = foamPosX;
			foamT.position = foamPosition;
			
			foamPos = foamEndT.position;
		// This casts 2 units down from 1 unit above the foam end. The foam tilts toward the floor
		// only when the floor is higher than the foam end; otherwise its yaw is set to 90.
		if (Physics.Raycast (foamPos + new Vector3(0,1,0), new Vector3(0,-1,0), out hit, 2, floorMask))
		{
			hitPoint = hit.point;
				if (hitPoint.y > foamPos.y)
					foamT.LookAt(hitPoint);
					else
					{
					Vector3 foamAngle = foamT.eulerAngles;
					foamAngle.y = 90f;
					foamT.eulerAngles = foamAngle;
					}
		}
			
		// foamScale reaches 1.5 after 5 seconds. The alpha then drops 0.2 per second, so a full
		// alpha of 1 fades out in another 5 seconds.
		if (foamScale >= 1.5f)
		{
			foamAlpha = foamR.material.color.a;
			foamAlpha = foamAlpha - Time.deltaTime * 0.2f;
			Color fColor = foamR.material.color;
				fColor.a = foamAlpha;
				foamR.material.color = fColor;
					if (foamAlpha <= 0)
					{
						Ho();
						initS.HeadNot();
					}
		}
	}
	
	public void WetnessChecking ()
	{
		// foamReach trails foamScaleSin, so this fires on the first frame the sine falls.
		// checkWetness then stays false until Go sets it again.
		if (foamReach > foamScaleSin)
		{
			checkWetness = false;
			initS.SendWetness(itemID);
		}
		else
			foamReach = foamScaleSin;
	}
}
