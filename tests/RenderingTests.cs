/*
 * Checks camera-bound rendering behaviour: per-camera fog and ambient, floor reflections, the mask
 * blur effect, quality-based switching, camera facing, the fullscreen toggle, grid scrolling and
 * bench fading. Most tests build cameras with Cam and advance frames with Player.Step. Mirror sets
 * up a reflection rig and stores it in the reflections and avatar fields, which the reflection
 * test then reads. Effect state that has no public field, such as Masking's materials, is read by
 * reflection.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class RenderingTests
{
	/// <summary>
	/// Places a camera object at height 2 and at the given x.
	/// </summary>
	static GameObject Cam (string name, float x = 0)
	{
		var go = BeachScene.Make(name, null, x, 2);
		go.AddComponent<Camera>();
		return go;
	}

	static Renderer Seen (string name) {return BeachScene.Show(BeachScene.Make(name));}

	[Fact]
	public void EachCameraDrawsWithItsOwnFogAndAmbient ()
	{
		Player.Reset();
		var fogged = Cam("Fogged").AddComponent<FogLayer>();
		var clear = Cam("Clear").AddComponent<FogLayer>();
		clear.enabled = false;
		var own = Cam("Own fog").AddComponent<DisableFogForCamera>();
		own.fogEnabled = true;
		var red = Cam("Red").AddComponent<SetAmbientForCamera>();
		red.changeAmbient = true;
		red.myAmbient = new Color(1, 0, 0);
		var plain = Cam("Plain").AddComponent<SetAmbientForCamera>();
		plain.myAmbient = new Color(0, 1, 0);
		// The global ambient colour is saved so the test can check that no camera leaves it
		// changed.
		var global = RenderSettings.ambientLight;
		foreach (var fog in new[] {false, true})
		{
			RenderSettings.fog = fog;
			Player.Step(0.02f);
			// A fog layer draws fog whether or not global fog is on, a disabled one never does,
			// and the flag is expected back at its set value after each frame.
			Assert.True(fogged.camera.drewFog && !clear.camera.drewFog && own.camera.drewFog);
			Assert.Equal(fog, RenderSettings.fog);
		}
		own.fogEnabled = false;
		Player.Step(0.02f);
		Assert.False(own.camera.drewFog);
		Assert.Equal(new Color(1, 0, 0), red.camera.drewAmbient);
		Assert.Equal(global, plain.camera.drewAmbient);
		Assert.Equal(global, RenderSettings.ambientLight);
		// Reset is expected to copy the current global ambient into myAmbient.
		plain.Reset();
		Assert.Equal(global, plain.myAmbient);
	}

	Reflections reflections;
	Transform avatar;

	/// <summary>
	/// Resets the scene, applies the quality level and builds a 100 × 100 floor with the main
	/// camera at (4, 2) angled (10, 30, 0). It then links the mirror camera, planes, projector and
	/// avatar, and steps once. The reflections and avatar fields hold the result for the caller.
	/// </summary>
	void Mirror (int quality)
	{
		Player.Reset();
		QualitySettings.SetQualityLevel(quality);
		var floor = BeachScene.Make("Floor", null, 0, -0.5f);
		floor.transform.localScale = new Vector3(100, 1, 100);
		floor.AddComponent<BoxCollider>();
		var main = Cam("Main Camera", 4);
		main.transform.eulerAngles = new Vector3(10, 30, 0);
		var go = BeachScene.Make("Reflections");
		reflections = go.AddComponent<Reflections>();
		reflections.mainCamera = main;
		reflections.floorLayer = 1;
		reflections.mirrorCamera = Cam("Mirror camera");
		reflections.mirrorCamera.transform.parent = go.transform;
		reflections.mirrorPlaneT = BeachScene.Make("Mirror plane").transform;
		reflections.projectorT = BeachScene.Make("Light square").transform;
		reflections.projector = reflections.projectorT.gameObject.AddComponent<Projector>();
		reflections.projector.material = new Material(Shader.Find("Projector"));
		reflections.wetMaskT = BeachScene.Make("Wet mask").transform;
		reflections.shoreLineT = BeachScene.Make("Shore Line").transform;
		reflections.avatarT = avatar = BeachScene.Make("Avatar", null, 4).transform;
		Player.Step(0.02f);
	}

	[Fact]
	public void ReflectionsFollowTheCameraNearTheShore ()
	{
		Mirror(3);
		var mirror = reflections.mirrorCamera;
		Assert.True(mirror.camera.enabled && reflections.projector.enabled);
		Assert.Equal(0.3f, reflections.projector.material.color.a, 4);
		// The mirror plane sits on the floor directly below the main camera, at (4, 0, 0).
		Assert.Equal(new Vector3(4, 0, 0), reflections.mirrorPlaneT.position);
		Assert.Equal(2, mirror.transform.localPosition.y, 4);
		// The main camera's yaw of 30° is expected to appear as 330° on the mirror camera, with
		// the pitch of 10° kept.
		SceneTests.Near(new Vector3(10, 330, 0), mirror.transform.localEulerAngles);
		Assert.Equal(new Vector3(4, 2, 0), reflections.wetMaskT.position);
		Assert.Equal(30, reflections.projectorT.eulerAngles.y, 3);
		var other = Cam("Other", -20);
		reflections.SetCamera(other.transform);
		// Moving the camera to x = −20 and the avatar to x = −10 should switch both the mirror and
		// the projector off.
		avatar.position = new Vector3(-10, 0, 0);
		Player.Step(0.02f);
		Assert.False(mirror.camera.enabled || reflections.projector.enabled);
		Assert.Equal(other.transform.position, reflections.projectorT.position);
		Mirror(2);
		// At quality 2 the reflections object is expected to be gone after the first step.
		Assert.False(reflections.gameObject);
	}

	[Fact]
	public void MaskingBlursAQuarterCopyThroughTheMask ()
	{
		Player.Reset();
		var mask = Cam("Main Camera").AddComponent<Masking>();
		mask.maskShader = Shader.Find("Hidden/Mask");
		mask.separableBlurShader = Shader.Find("Hidden/SeparableBlur");
		mask.maskTex = new Texture2D();
		mask.maskIntensity = 0.7f;
		mask.maskMove = new Vector2(0.1f, -0.2f);
		Player.Run(1);
		// These materials are private fields, so reflection is the only way to read them.
		var material = (Material)typeof(Masking).GetField("_maskMaterial", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mask);
		var blur = (Material)typeof(Masking).GetField("_separableBlurMaterial", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mask);
		Assert.Same(mask.maskShader, material.shader);
		Assert.Equal(0.7f, material.GetFloat("maskIntensity"));
		Assert.Same(mask.maskTex, material.GetTexture("_MaskTex"));
		// The effect texture is a quarter of the screen width. For a 1024 px screen that is 256
		// px, and the blur offset is 1.5 / 256 ≈ 0.00586.
		Assert.Equal(Screen.width / 4, ((RenderTexture)material.GetTexture("_EffectTex")).width);
		Assert.Equal(1.5f / (Screen.width / 4), blur.GetVector("offsets").x);
		// After 1 s the mask offset equals maskMove × 1.
		Assert.Equal(0.1f, material.GetVector("_MaskOffsetScale").x, 3);
		Assert.Equal(-0.2f, material.GetVector("_MaskOffsetScale").y, 3);
		// A count of zero shows that every temporary render texture taken during the run was
		// released.
		Assert.Equal(0, RenderTexture.temporaries);
	}

	[Fact]
	public void QualityLevelsSwitchEffectsAndObjectsOff ()
	{
		for (var quality = 0; quality < 4; quality++)
		{
			Player.Reset();
			QualitySettings.SetQualityLevel(quality);
			var view = Cam("Main Camera");
			var effects = view.AddComponent<ImageEffectsQuality>();
			effects.antialiasS = view.AddComponent<AntialiasingAsPostEffect>();
			effects.maskingS = view.AddComponent<Masking>();
			effects.maskingS.maskShader = effects.maskingS.separableBlurShader = Shader.Find("Hidden/Mask");
			effects.colorS = view.AddComponent<ColorCorrectionCurves>();
			effects.noiseS = view.AddComponent<NoiseEffect>();
			var fancy = BeachScene.Make("Fancy");
			fancy.AddComponent<DisableInLowQuality>();
			Player.Step(0.02f);
			// The expected order is antialias at quality 3 or above, masking at 2 or above, colour
			// correction always, and noise at 1 or above.
			Assert.Equal(new[] {quality >= 3, quality >= 2, true, quality >= 1}, new[] {effects.antialiasS.enabled, effects.maskingS.enabled, effects.colorS.enabled, effects.noiseS.enabled});
			Assert.Equal(quality >= 3, fancy.active);
		}
	}

	[Fact]
	public void FaceCameraTakesTheMainCamerasOrientation ()
	{
		Player.Reset();
		var view = Cam("Main Camera");
		// The tag is needed so the sign can find this camera as the main camera.
		view.tag = "MainCamera";
		view.transform.eulerAngles = new Vector3(20, 120, 10);
		var sign = BeachScene.Make("Sign", null, 5, 1, 5).AddComponent<FaceCamera>();
		Player.Step(0.02f);
		var angles = sign.transform.eulerAngles;
		Assert.Equal(20, angles.x, 3);
		Assert.Equal(120, angles.y, 3);
		Assert.Equal(10, angles.z, 3);
	}

	[Fact]
	public void RetinaHackTogglesOnlyOnTallFullScreens ()
	{
		foreach (var tallest in new[] {1800, 1200})
		{
			Player.Reset();
			Screen.fullScreen = true;
			// Only the second resolution's height changes between runs. At 1800 the fullscreen
			// flag is expected to stay on, and at 1200 it should drop for one frame.
			Screen.resolutions = new[] {new Resolution {width = 1024, height = 768}, new Resolution {width = 2880, height = tallest}};
			var hack = BeachScene.Make("Hack").AddComponent<RetinaHack>();
			Player.Step(0.02f);
			// On the second step fullscreen must be back on, and by the third step the component
			// has disabled itself.
			Assert.Equal(tallest < 1500, Screen.fullScreen);
			Player.Step(0.02f);
			Assert.True(Screen.fullScreen);
			Player.Step(0.02f);
			Assert.False(hack.enabled);
		}
	}

	[Fact]
	public void CyberGridScrollsOnlyWhileVisibleOrSetsTheSharedMaterial ()
	{
		Player.Reset();
		var grid = BeachScene.Make("Grid").AddComponent<CyberGrid>();
		// verSpeed 2 is expected to give a _Grid2 y offset of 2 after 1 s, while _Grid1 x reaches
		// 1.
		grid.gridR = Seen("Grid face");
		grid.verSpeed = 2;
		var shared = BeachScene.Make("Shared grid").AddComponent<CyberGrid>();
		shared.gridM = new Material(Shader.Find("Grid"));
		Player.Run(1);
		Assert.Equal(1, grid.gridR.material.GetTextureOffset("_Grid1").x, 4);
		Assert.Equal(2, grid.gridR.material.GetTextureOffset("_Grid2").y, 4);
		// The grid that has no renderer writes to its assigned material instead.
		Assert.Equal(new Vector4(1, 1, 0, 0).x, shared.gridM.GetVector("_position").x, 4);
		// Once its renderer is disabled, the grid's offsets must stay frozen.
		grid.gridR.enabled = false;
		Player.Run(1);
		Assert.Equal(1, grid.gridR.material.GetTextureOffset("_Grid1").x, 4);
	}

	[Fact]
	public void BenchAppearsPast160AndFadesInTo180 ()
	{
		Player.Reset();
		var bench = BeachScene.Make("Bench").AddComponent<ShowBench>();
		// The avatar starts at z = 100, below the 160 threshold, so all four renderers stay
		// hidden.
		bench.avatarT = BeachScene.Make("Avatar", null, 30, 1, 100).transform;
		var renderers = new[] {bench.benchN = Seen("N"), bench.benchS = Seen("S"), bench.cyberBenchN = Seen("Cyber N"), bench.cyberBenchS = Seen("Cyber S")};
		Player.Step(0.02f);
		Assert.DoesNotContain(renderers, r => r.enabled);
		bench.avatarT.position = new Vector3(30, 1, -170);
		Player.Run(0.04f);
		Assert.All(renderers, r => Assert.True(r.enabled));
		// With the avatar at x = 30, the bench is placed at x = 22.
		Assert.Equal(new Vector3(22, 1, 0), bench.transform.position);
		// At z = −170, halfway through the 160–180 range, the alpha is 0.5. At z = 190 it is full,
		// and at z = 150 the bench hides again.
		Assert.Equal(0.5f, bench.benchN.material.color.a, 4);
		bench.avatarT.position = new Vector3(30, 1, 190);
		Player.Step(0.02f);
		Assert.Equal(1, bench.benchS.material.color.a);
		bench.avatarT.position = new Vector3(30, 1, 150);
		Player.Step(0.02f);
		Assert.DoesNotContain(renderers, r => r.enabled);
	}
}
