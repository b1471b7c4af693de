/*
 * Pulses the renderer's material colour between color1 and color2 using the absolute sine of time,
 * with a period of pi seconds. A lerpSpeed above 1 holds the colour at color2 for part of each
 * cycle.
 */
using UnityEngine;

public class LerpColor : MonoBehaviour {
	public Renderer			myRen;
	public Color			color1, color2;
	public float			lerpSpeed = 1;
	private Material		myMat;
 
	public void Start () {
		myMat = myRen.material;
	}

	public void Update () {
		myMat.color = Color.Lerp(color1, color2, Mathf.Abs (Mathf.Sin(Time.time))*lerpSpeed);
	}
}
