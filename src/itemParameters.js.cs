/*
 * Holds an item ID on a game object, -1 by default.
 */
using UnityEngine;

[System.Serializable]
public class itemParameters : MonoBehaviour {
	
	public int itemID = -1;
	
	public virtual void Main () {}
}
