using UnityEngine;

[System.Serializable]
public class test : MonoBehaviour {
	
	public float mySpeed = 0;	
	
	// Update is called once per frame
	public virtual void Update () {
	
		Vector3 pos = transform.position;
		// World-z drift in units per second; default 0 leaves it still.
		pos.z += Time.deltaTime * mySpeed;
		transform.position = pos;
	}
	
	public virtual void Main () {}
}
