/*
 * Scrolls a named texture horizontally on this renderer's material copy, offsetting it each frame
 * by the parent transform's world z times moveFactor.
 */
using UnityEngine;

[System.Serializable]
public class positionToTexture : MonoBehaviour {
	public Transform myParentT;
	public Renderer myRenderer;
	public string texName;
	public float moveFactor;
	
	private Material myMat;
	private float myOffset;
	
	public virtual void Start () {
		myMat = myRenderer.material;
		}
		
	public virtual void Update () {
		myOffset = myParentT.position.z * moveFactor;
		myMat.SetTextureOffset (texName, new Vector2 (myOffset, 0));
		}
	
	public virtual void Main () {}
}
