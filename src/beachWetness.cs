/*
 * Beach copies a wave's wetness object under beachT and deactivates the source. It then exposes
 * the copy's transform and the item id, and sets dropItem.
 */
using UnityEngine;

public class BeachWetness : MonoBehaviour
{
	public bool dropItem = false;
	public Transform dropT;
	public int itemID;

	public Transform beachT;
	private GameObject wetness;
	
	public void Beach (Transform foamWetness, int thisID)
	{
		wetness = (GameObject)Instantiate (foamWetness.gameObject, foamWetness.position, foamWetness.rotation);
		wetness.transform.parent = beachT;
		foamWetness.gameObject.active = false; //for color restoution
		dropT = wetness.transform;
		itemID = thisID;
		dropItem = true;
	}
}
