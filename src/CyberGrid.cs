/*
 * Scrolls two grid texture layers over time on the assigned renderer while it is enabled; with no
 * renderer it writes both offsets into gridM's _position vector instead.
 */
using UnityEngine;

public class CyberGrid : MonoBehaviour
	{
	
	public Renderer gridR;
	public Material gridM;
	public float horSpeed = 1f;
	public float verSpeed = 1f;
	
	void Update (){
		
		if (gridR) {
			if (gridR.enabled) {
				gridR.material.SetTextureOffset("_Grid1", new Vector4(Time.time * horSpeed, 0, 0, 0));
				gridR.material.SetTextureOffset("_Grid2", new Vector4(0, Time.time * verSpeed, 0, 0));
				}
			} 
			else {
				gridM.SetVector("_position", new Vector4(Time.time * horSpeed, Time.time * verSpeed, 0, 0));
			}
	}
	

}
