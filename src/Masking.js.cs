/*
 * Blurs a downsampled copy of the camera image and passes it, with a mask texture, its intensity
 * and a drifting offset-scale, to the mask shader for the final blit from source to destination.
 * Both materials are built from their shaders at start and rebuilt each frame before rendering.
 */
using System;
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("Image Effects/Studio-Mask")]
public class Masking : PostEffectsBase {
	public float maskIntensity = 1;
	public Texture2D maskTex;
	public Vector4 maskOffsetScale = new Vector4 (0,0,1,1);
	public Vector2 maskMove = new Vector2(0.0f, 0.0f);
	
	public Shader maskShader;
	
	private Material _maskMaterial;
	
	public Shader separableBlurShader;
	
	private Material _separableBlurMaterial;
	
	public override void Start () {
		CreateMaterials ();
		CheckSupport (false);		
	}
	
	public override void CreateMaterials () {
		_maskMaterial = CheckShaderAndCreateMaterial (maskShader,_maskMaterial);
		
		_separableBlurMaterial = CheckShaderAndCreateMaterial (separableBlurShader, _separableBlurMaterial);
	}
	
	public override void OnEnable () {
	}
	
	// Called by the camera to apply the image effect
	
	public override void OnRenderImage (RenderTexture source , RenderTexture destination ) {
	
		CreateMaterials ();
		
		RenderTexture buffer = RenderTexture.GetTemporary (source.width, source.height, 0);
		
		// Downsampling goes in two steps, half then quarter size; a 1920x1080 source gives a
		// 960x540 tempA and 480x270 tempB and tempC.
		RenderTexture tempA = RenderTexture.GetTemporary ((int)(source.width * 0.5f), (int)(source.height * 0.5f),0);
		RenderTexture tempB = RenderTexture.GetTemporary ((int)(source.width * 0.25f), (int)(source.height * 0.25f),0);
		RenderTexture tempC = RenderTexture.GetTemporary ((int)(source.width * 0.25f), (int)(source.height * 0.25f),0);
		
		Graphics.Blit (source, tempA);
		
		Graphics.Blit (tempA, tempB);
		
		// Two rounds of vertical then horizontal blur ping-pong between tempB and tempC, so the
		// result ends in tempB; each offset is 1.5 texels of the quarter-size texture.
		for (int i = 0; i < 2; i ++) {
			
			_separableBlurMaterial.SetVector ("offsets", new Vector4 (0.0f, 1.5f / tempB.height, 0.0f, 0));
			Graphics.Blit (tempB, tempC, _separableBlurMaterial);
			_separableBlurMaterial.SetVector ("offsets", new Vector4 (1.5f / tempB.width, 0, 0.0f, 0));
			Graphics.Blit (tempC, tempB, _separableBlurMaterial);
		}
		
		_maskMaterial.SetFloat ("maskIntensity",maskIntensity);
		_maskMaterial.SetTexture ("_EffectTex", tempB);
		_maskMaterial.SetTexture ("_MaskTex", maskTex);
		// The offset drifts by maskMove units per second and keeps accumulating in the public
		// field across frames.
		maskOffsetScale.x += maskMove.x * Time.deltaTime;
		maskOffsetScale.y += maskMove.y * Time.deltaTime;
		_maskMaterial.SetVector ("_MaskOffsetScale", maskOffsetScale);
		Graphics.Blit (source, destination, _maskMaterial);
		
		// Temporaries are requested fresh each call, so they go back to the pool every frame.
		RenderTexture.ReleaseTemporary (buffer);
		RenderTexture.ReleaseTemporary (tempA);
		RenderTexture.ReleaseTemporary (tempB);
		RenderTexture.ReleaseTemporary (tempC);
	}
	
	public override void Main () {}
}
