using UnityEngine;

[System.Serializable]
public class name : MonoBehaviour {
	
	// Update is called once per frame
	public virtual void Update () {
		// Writes the device name to the log once per frame.
		Debug.Log (SystemInfo.deviceName);
	}
	
	public virtual void Main () {}
}
