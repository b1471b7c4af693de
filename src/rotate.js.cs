using UnityEngine;

[System.Serializable]
public class rotate : MonoBehaviour {
	
	public float mySpeed = 1.0f;
	
	private Transform myT;
	
	// Use this for initialization
	public virtual void Start () {
		myT = transform;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		Vector3 angles = myT.eulerAngles;
		// mySpeed is degrees per second; e.g. 90 turns a quarter per second.
		angles.y += mySpeed * Time.deltaTime;
		myT.eulerAngles = angles;
	}
	
	public virtual void Main () {}
}
