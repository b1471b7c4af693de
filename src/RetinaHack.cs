/*
 * In fullscreen, when the last listed resolution is taller than 1500, switches fullscreen off and
 * on over two frames, then disables itself.
 */
using System.Collections;
using UnityEngine;

public class RetinaHack : MonoBehaviour
{
	public IEnumerator Start ()
	{
		if (Screen.fullScreen)
		{
			Resolution[] sizes = Screen.resolutions;
			if (sizes.Length != 0 && sizes[sizes.Length - 1].height > 1500)
			{
				Screen.fullScreen = false; // needed for the soft reset to remove borders
				yield return null;
				Screen.fullScreen = true;
				yield return null;
			}
		}
		enabled = false;
	}
}
