using UnityEngine;

[RequireComponent (typeof(Camera))]
public class SetAmbientForCamera : MonoBehaviour
{
	public bool changeAmbient = false;
	public Color myAmbient;
	private Color _global_ambientLight;
	private bool dirty = false; // don't want to change ambientLight if it has not been changed by myself
	/// <summary>
	/// Swaps the global ambient light for this camera's render only, and the saved value is
	/// restored afterward.
	/// </summary>
	public void OnPreRender ()
	{
		if( !changeAmbient )return;
		_global_ambientLight = RenderSettings.ambientLight;
		RenderSettings.ambientLight = myAmbient;
		dirty = true;
	}
	
	public void OnPostRender ()
	{
		// Restores only a value saved in OnPreRender, so another object's ambient change is left
		// alone.
		if( !dirty )return;
		RenderSettings.ambientLight = _global_ambientLight;
		dirty = false;
	}

	/// <summary>
	/// Starts the inspector colour from the current scene ambient.
	/// </summary>
	public void Reset ()
	{
		myAmbient = RenderSettings.ambientLight;
	}
}
