/*
 * Turns forward root motion from a named legacy animation into movement of avatarT. LateUpdate
 * records each frame's z step, and the next Update applies it along avatarT's facing, scaled by
 * this object's z scale.
 */
using UnityEngine;

[System.Serializable]
public class walkAnimation : MonoBehaviour {
	
	public Transform avatarT;
	public Transform animationRoot;
	public Transform characterParent;
	public string animName;
	
	public float positionOffset;
	public float previousPositionOffset = 0.0f;
	public float stepSize = 0.0f;	
	
	// Update is called once per frame
	public virtual void Update () {
	
		MoveCharacter ();
	}
	
	public virtual void MoveCharacter () {
		if (stepSize > 0) {
			
			float myScaleZ = transform.localScale.z;
			
			Vector3 OffsetPos = avatarT.position + avatarT.rotation * new Vector3 (0.0f, 0.0f, stepSize * myScaleZ);
			
			avatarT.position = OffsetPos;
			}
	}

	public virtual void LateUpdate () {
		if (characterParent.animation.IsPlaying (animName)) {
			positionOffset = animationRoot.localPosition.z;
			Vector3 parentPos = characterParent.localPosition;
			// Moving the parent to the negated root z cancels the animation's forward drift.
			parentPos.z = -positionOffset;
			characterParent.localPosition = parentPos;
			
			// A loop reset, such as z going from 1.0 back to 0.0, gives a negative step that
			// MoveCharacter ignores.
			stepSize = positionOffset - previousPositionOffset;
			previousPositionOffset = positionOffset;
			}
		else stepSize = 0.0f;
	}
	
	public virtual void Main () {}
}
