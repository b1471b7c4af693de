using UnityEngine;


[AddComponentMenu("Rendering/Fog Layer"), RequireComponent (typeof(Camera))]
public class DisableFogForCamera : MonoBehaviour {

	public bool fogEnabled;
	private bool revertFogState;
	
	//you can use this callbacks to do custom stuff per-camera
	void OnPreRender() {
		// Saves the global fog flag so it can be restored after this camera renders. Other cameras
		// then still see their own setting.
		revertFogState = RenderSettings.fog;
		RenderSettings.fog = fogEnabled;
	}
	
	void OnPostRender() {
		RenderSettings.fog = revertFogState;
	}
	
}
