using UnityEngine;

public class MoveWithWave : MonoBehaviour {
	public Renderer			myRen;
	public Wave_FoamRelease	foamScript;

	private bool			moving;
	private Transform		myT;
	private Material		myMat;

	public bool				fadedIn;							//public vars can be used to check from other scripts
	public bool				fadeOut;
	public bool				falling;

	public float			foamScale;									//value : 0 = foamscale.min <-> 1 = foamscale.max
	private float			previousFoamScale;
 
	public void Awake () {
		myT = transform;
		myMat = myRen.material;
		enabled = false;
	}

	/// <summary>
	/// Resets all fade state so a reused text object starts hidden and rising with the new wave.
	/// </summary>
	public void Init (Wave_FoamRelease thisScript, string thisPhrase) {		//called back from the NewWaveCenter Function
			foamScript 	= thisScript;															//wave object information
			TextMesh myTextMesh = gameObject.GetComponent<TextMesh>();	//update textMesh
			myTextMesh.text = thisPhrase;

			var myColor = myMat.color;															//make text invisible
			myColor.a = 0;
			myMat.color = myColor;
			
			fadedIn = false;																	//clean up the foamScale values from the previous wave
			falling = false;
			fadeOut = false;
			// An impossible value, so the first frame never reads as a falling wave.
			previousFoamScale = -666;
			
			moving = true;
			enabled = true;
	}
 
	public void Update () {
		if (moving) MovewithWave();
	}

	/// <summary>
	/// Passing true finishes the text right away; false holds it still at full alpha.
	/// </summary>
	public void FreezeText (bool on) {		//stop walk for frames with play scene running
		moving = on;
		if (moving) Finit();
		else {
			var newColor = myMat.color;
			newColor.a = 1.0f;						//refresh
			myMat.color = newColor;
		}
	}

	public void MovewithWave () {
		foamScale = foamScript.foamScaleSin;
		// foamScale 1 puts the text at local y 0, foamScale 0 at -1.4.
		var newY = foamScale * 1.4f - 1.4f; 													//counteract upward movement caused by rotation
		var newPosition = myT.localPosition;						//lower the text a bit
		newPosition.y = newY;
		myT.localPosition = newPosition;
			
			
		if (falling) {		
			// Fade-out starts only once the wave falls and drops below 0.45, then continues even
			// if it rises again.
			if (foamScale < 0.45f) fadeOut = true;
			if (fadeOut) {
				var newAlpha = myMat.color.a - Time.deltaTime*0.5f;							//faster fade out
				var newColor = myMat.color;
				newColor.a = newAlpha;
				myMat.color = newColor;
				if (myMat.color.a <= 0) Finit();
			}
		}
			
		else if (!fadedIn) {																				//fade in
			// Fade-in takes about 5 seconds, 2.5 times slower than the fade-out.
			var newAlpha2 = myMat.color.a + Time.deltaTime*0.2f;
			var newColor2 = myMat.color;
			newColor2.a = newAlpha2;
			myMat.color = newColor2;
			if (myMat.color.a >= 1) {
				var newColor3 = myMat.color;
				newColor3.a = 1;														//full on
				myMat.color = newColor3;		
				fadedIn = true;										
			}
		}

		// Compares against the previous frame, so a single lower frame marks the wave as falling
		// for good.
		if (foamScript.foamScaleSin < previousFoamScale) falling = true;						//if wave is falling...
		previousFoamScale = foamScale;
	}
		
	public void Finit () {
		TextMesh myTextMesh = gameObject.GetComponent<TextMesh>();	//destroy text
		myTextMesh.text = string.Empty;	
		enabled = false;	
	}
}
