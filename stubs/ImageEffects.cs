// Stand-in for the engine's standard image effects that src/ names (not the engine's own): a base
// for effects that a camera renders through, and three plain effects.
using UnityEngine;

public class PostEffectsBase : MonoBehaviour
{
	public virtual void Start () {}
	public virtual void OnEnable () {}
	public virtual void CreateMaterials () {}
	public virtual void OnRenderImage (RenderTexture source, RenderTexture destination) {Graphics.Blit(source, destination);}
	public virtual void Main () {}

	/// <summary>
	/// Every effect is supported here.
	/// </summary>
	public bool CheckSupport (bool needDepth) {return true;}

	/// <summary>
	/// No shader gives no material; a material that already uses the shader is kept.
	/// </summary>
	public Material CheckShaderAndCreateMaterial (Shader s, Material m2Create)
	{
		if (!s) return null;
		if (m2Create && m2Create.shader == s) return m2Create;
		return new Material(s);
	}
}

public class AntialiasingAsPostEffect : PostEffectsBase {}

public class ColorCorrectionCurves : PostEffectsBase {}

public class NoiseEffect : PostEffectsBase {}
