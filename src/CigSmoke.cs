/*
 * Scrolls the smoke's main texture along V at -0.5 units per second.
 */
using UnityEngine;

public class CigSmoke : MonoBehaviour
	{
	
	public Renderer smokeR;
	private Material smokeM;
	
	void Start ()
	{
	smokeM = smokeR.material;
	}
	
	void Update (){
	smokeM.SetTextureOffset("_MainTex", new Vector2(0, Time.time * -0.5f));
	}
	

}
