using UnityEngine;


[AddComponentMenu("Rendering/Fog Layer"), RequireComponent (typeof(Camera))]
public class FogLayer : MonoBehaviour {

	private bool revertFogState;
	
	//you can use this callbacks to do custom stuff per-camera
	void OnPreRender() {
		revertFogState = RenderSettings.fog;
		// Fog is on for this camera exactly when this component is enabled. The global flag is
		// restored after the render.
		RenderSettings.fog = enabled;
	}
	
	void OnPostRender() {
		RenderSettings.fog = revertFogState;
	}

}
