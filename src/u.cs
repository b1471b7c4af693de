/*
 * Calls anim.Play for each name in animNames, in array order.
 */
using UnityEngine;

public class u : MonoBehaviour
{
	public Animation anim;
	public string[] animNames;
	
	public void PlayAnims ()
	{
		foreach (string animName in animNames)
			anim.Play(animName);
	}
}
