/*
 * Moves or turns its object a little each frame in one of sixteen scripted ways chosen by an ID.
 * The component starts disabled; StartShow caches the transform, stores the ID and enables it so
 * Update runs, and StopShow disables it again. Each Show method adds a rate times Time.deltaTime
 * to one axis, most of them scaled by lengthFactor.
 */
using UnityEngine;

[System.Serializable]
public class showApparition : MonoBehaviour {
	private GameObject appaCam;
	private Transform appaCamT;
	
	private Transform myT;
	
	private int myID = -1;
	
	/// <summary>
	/// With 0.3, ShowBoardwalk moves 1.0 * 0.3 = 0.3 units per second along local z.
	/// </summary>
	private float lengthFactor = 0.3f;
	
	public virtual void Awake () {
	
		// Stays disabled until StartShow, so Update never runs with myT unset.
		enabled = false;
	}
	
	public virtual void Update () {
		
		// IDs outside 0 to 15, including the default -1, match no branch and leave the object
		// still.
		if (myID == 0) ShowCoal ();
		else if (myID == 1) ShowMagnolia ();
		else if (myID == 2) ShowBoardwalk ();
		else if (myID == 3) ShowRadio ();
		else if (myID == 4) ShowBirds ();
		else if (myID == 5) ShowCrane ();
		else if (myID == 6) ShowField ();
		else if (myID == 7) ShowPiano ();
		else if (myID == 8) ShowRainbow ();
		else if (myID == 9) ShowShip ();
		else if (myID == 10) ShowRock ();
		else if (myID == 11) ShowPier ();
		else if (myID == 12) ShowDog ();
		else if (myID == 13) ShowBoat ();
		else if (myID == 14) ShowLamp ();
		else if (myID == 15) ShowTennis ();
		}
		
	
	/// <summary>
	/// myT is cached here rather than in Awake, so StartShow must come before any Show call.
	/// </summary>
	public virtual void StartShow (int appaID) {
		myT = transform;
		myID = appaID;
		enabled = true;
		}
	
	public virtual void StopShow () {enabled = false;}
	public virtual void ShowCoal () {Vector3 pos = myT.localPosition; pos.z += Time.deltaTime * 0.5f * lengthFactor; myT.localPosition = pos;}
	/// <summary>
	/// Magnolia and Boat rotate the parent rather than this transform, so the object needs a
	/// parent.
	/// </summary>
	public virtual void ShowMagnolia () {Vector3 angles = myT.parent.localEulerAngles; angles.y += Time.deltaTime * 10 * lengthFactor; myT.parent.localEulerAngles = angles;}
	public virtual void ShowBoardwalk () {Vector3 pos = myT.localPosition; pos.z += Time.deltaTime * 1.0f * lengthFactor; myT.localPosition = pos;}
	public virtual void ShowRadio () {Vector3 pos = myT.localPosition; pos.z -= Time.deltaTime * 0.02f * lengthFactor; myT.localPosition = pos;}
	public virtual void ShowBirds () {Vector3 pos = myT.localPosition; pos.y += Time.deltaTime * 0.1f * lengthFactor; myT.localPosition = pos;}
	public virtual void ShowCrane () {Vector3 angles = myT.localEulerAngles; angles.x -= Time.deltaTime * 10 * lengthFactor; myT.localEulerAngles = angles;}
	/// <summary>
	/// Field, Lamp, Tennis and Ship ignore lengthFactor and run at their full rates.
	/// </summary>
	public virtual void ShowField () {Vector3 pos = myT.localPosition; pos.z += Time.deltaTime * 0.5f; myT.localPosition = pos;}
	public virtual void ShowPiano () {Vector3 pos = myT.localPosition; pos.x -= Time.deltaTime * 0.05f * lengthFactor; myT.localPosition = pos;}
	public virtual void ShowRainbow () {Vector3 pos = myT.localPosition; pos.x -= Time.deltaTime * 2 * lengthFactor; myT.localPosition = pos;}
	/// <summary>
	/// Ship moves in world space, unlike the local-space motions.
	/// </summary>
	public virtual void ShowShip () {Vector3 pos = myT.position; pos.x += Time.deltaTime * 2; myT.position = pos;}
	public virtual void ShowRock () {Vector3 pos = myT.localPosition; pos.z -= Time.deltaTime * 0.1f * lengthFactor; myT.localPosition = pos;}
	public virtual void ShowPier () {Vector3 pos = myT.localPosition; pos.x -= Time.deltaTime * 5.0f * lengthFactor; myT.localPosition = pos;}
	public virtual void ShowDog () {Vector3 pos = myT.localPosition; pos.x += Time.deltaTime * 0.1f * lengthFactor; myT.localPosition = pos;}
	public virtual void ShowBoat () {Vector3 angles = myT.parent.localEulerAngles; angles.x -= Time.deltaTime * 30 * lengthFactor; myT.parent.localEulerAngles = angles;}
	public virtual void ShowLamp () {Vector3 pos = myT.localPosition; pos.y -= Time.deltaTime * 0.1f; myT.localPosition = pos;}
	public virtual void ShowTennis () {Vector3 pos = myT.localPosition; pos.x -= Time.deltaTime * 1.0f; myT.localPosition = pos;}
	
	public virtual void Main () {}
}
