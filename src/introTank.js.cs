/*
 * Oscillates the _Density float on the tank renderer's instance material around 0.01, with a
 * random amplitude and phase between 0.01 and 0.02.
 */
using UnityEngine;

[System.Serializable]
public class introTank : MonoBehaviour {
	public Renderer tankR;
	private Material tankMat;
	
	private float mySpeed;
	
	public virtual void Awake () {
		tankMat = tankR.material;
	}
	
	public virtual void Start () {
		mySpeed = Random.Range (0.01f, 0.02f);
	}
	
	public virtual void Update () {
		tankMat.SetFloat ("_Density",  0.01f + Mathf.Sin (mySpeed + Time.time * 2) * mySpeed);
	}
	
	public virtual void Main () {}
}
