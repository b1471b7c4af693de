/*
 * Scrolls two foam texture layers vertically each frame, in opposite directions and at different
 * speeds.
 */
using UnityEngine;

public class AnimateFoam : MonoBehaviour
	{
	
	public Renderer foamR;
	private Material foamM;
	
	void  Start ()
	{
	foamM = foamR.material;
	}
	
	void  Update ()
	{
	foamM.SetTextureOffset("_foam", new Vector2(0, Time.time * 0.1f));
	foamM.SetTextureOffset("_foam2", new Vector2(0, Time.time * -0.05f));
		
	}
	

}
