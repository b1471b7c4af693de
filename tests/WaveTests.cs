/*
 * Tests waves in the built outdoor scene: wave count by quality, the approach, foam release, wet
 * marks, thoughts and foam scrolling. Waves resets and builds the scene into the scene field,
 * which later steps read. Released advances each wave to its foam release.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WaveTests
{
	BeachScene scene;

	Wave_init[] Waves (int quality)
	{
		// Steps once so the wave center has created its waves before they are listed.
		scene = SceneTests.Outdoors(quality);
		Player.Step(0.02f);
		return BeachScene.Children<Wave_init>(scene.waves);
	}

	static string Texture (Renderer r) {return r.material.mainTexture.name;}

	// Steps until the wave's foam is released, and gives its head's local x then.
	float Released (Wave_init wave)
	{
		// Allows up to 20 simulated seconds for the release.
		Assert.True(SceneTests.Until(() => wave.foamReleaseS.enabled, 20));
		return wave.headNotS.headO.transform.localPosition.x;
	}

	[Fact]
	public void WaveCenterMakesWavesAndThoughtsByQuality ()
	{
		foreach (var quality in new[] {0, 2})
		{
			var waves = Waves(quality);
			// Quality 0 gives 18 waves and quality 2 gives 30, with one thought each.
			Assert.Equal(quality * 6 + 18, waves.Length);
			Assert.Equal(waves.Length, scene.thoughts.childCount);
			Assert.Equal("Wave 5", waves[5].name);
			Assert.Equal("Thought 5", scene.thoughts.GetChild(5).name);
			Assert.All(waves, w => Assert.Equal(Texture(w.foamSurfaceR).Last(), Texture(w.foamWetnessR).Last()));
		}
		Assert.True(TexturesDiffer(Waves(2)));
		Camera.main.transform.position = new Vector3(14, 2, 12);
		Player.Step(0.02f);
		// The wave center follows the camera's z, here 12.
		Assert.Equal(12, scene.waveCenter.transform.position.z);
	}

	static bool TexturesDiffer (Wave_init[] waves) {return waves.Select(w => Texture(w.foamSurfaceR)).Distinct().Count() > 1;}

	[Fact]
	public void WaveApproachesReleasesFoamAndStartsOver ()
	{
		var wave = Waves(0)[0];
		var headA = wave.headNotS.headO.GetComponent<Animation>();
		Assert.True(SceneTests.Until(() => wave.headNotS.enabled, 13));
		var offset = wave.transform.position - scene.waveCenter.transform.position;
		// The wave should be 4 to 7 units behind the center in x and within breadth of it in z.
		Assert.InRange(offset.x, -7, -4);
		Assert.InRange(Mathf.Abs(offset.z), 0, wave.headNotS.breadth);
		Assert.InRange(headA["WaveHead"].speed, 1, 2);
		Assert.Equal(headA["WaveHead"].speed, wave.GetComponent<Animation>()["wave"].speed);
		// The release should happen with the head between 0 and 0.2 in local x.
		Assert.InRange(Released(wave), 0, 0.2f);
		var foamR = wave.foamSurfaceR;
		Player.Run(2);
		// After 2 s the foam depth should be about sin(0.6) ≈ 0.56, compared to one decimal place.
		Assert.Equal(Mathf.Sin(0.3f * 2), foamR.transform.localScale.z, 1);
		Assert.Equal(wave.headNotS.headO.transform.position.x, foamR.transform.position.x, 3);
		Assert.Equal(90, foamR.transform.eulerAngles.y, 2);
		// The foam stays opaque until 4.9 s after release and has started fading by 5.1 s.
		Player.Run(2.9f);
		Assert.Equal(1, foamR.material.color.a);
		Player.Run(0.2f);
		Assert.True(foamR.material.color.a < 1);
		Assert.True(SceneTests.Until(() => !wave.foamReleaseS.enabled, 6));
		Assert.False(wave.headNotS.headO.active);
		Assert.Equal(0, foamR.transform.localScale.z);
		// After the cycle ends, the next approach should release again in the same place.
		Assert.InRange(Released(wave), 0, 0.2f);
	}

	[Fact]
	public void FoamTiltsTowardFloorAboveIt ()
	{
		var wave = Waves(0)[0];
		Released(wave);
		var step = BeachScene.Make("Step", null, 0, 0.25f);
		// A wide floor slab at y = 0.25 is expected to tilt the foam to a pitch between 270° and
		// 360°.
		step.layer = BeachScene.floorLayer;
		step.transform.localScale = new Vector3(1000, 1, 5000);
		step.AddComponent<BoxCollider>();
		Player.Run(2);
		Assert.InRange(wave.foamSurfaceR.transform.eulerAngles.x, 270, 359.9f);
	}

	[Fact]
	public void FoamSendsItsWetMarkOnceAtItsPeak ()
	{
		var wave = Waves(0)[0];
		var mark = wave.foamWetnessT.gameObject;
		Released(wave);
		wave.foamReleaseS.itemID = 7;
		Transform last = null;
		var sent = 0;
		while (wave.foamReleaseS.enabled)
		{
			Player.Step(0.02f);
			// A drop is counted only when dropT changes and carries item 7, so repeated frames are
			// not counted twice.
			if (scene.wetness.dropT == last) continue;
			last = scene.wetness.dropT;
			if (scene.wetness.itemID != 7) continue;
			sent++;
			Assert.InRange(wave.foamReleaseS.foamScaleSin, 0.99f, 1);
			Assert.Same(scene.beach, last.parent);
			Assert.Equal(mark.transform.position.x, last.position.x, 3);
			Assert.False(mark.active);
			Assert.True(scene.wetness.dropItem);
		}
		Assert.Equal(1, sent);
		Assert.False(mark.active);
		// After the wet mark has been sent, the next head brings both the mark and the dropped
		// copy back.
		Assert.True(SceneTests.Until(() => wave.headNotS.enabled, 3));
		Assert.True(mark.active && last.gameObject.active);
	}

	[Fact]
	public void ThoughtFollowsItsWaveFadesAndClears ()
	{
		var wave = Waves(0)[0];
		Released(wave);
		var thought = scene.waveCenter.WaveThought(0, "the sea");
		var text = thought.GetComponent<TextMesh>();
		var alpha = 0f;
		for (Player.Step(0.02f); !thought.fadeOut; Player.Step(0.02f))
		{
			Assert.True(thought.myRen.material.color.a >= alpha);
			alpha = thought.myRen.material.color.a;
			// The thought's height follows the foam as sin × 1.4 − 1.4. A sin of 0.5 gives −0.7,
			// and a sin of 1 gives 0.
			Assert.Equal(wave.foamReleaseS.foamScaleSin * 1.4f - 1.4f, thought.transform.localPosition.y, 3);
		}
		Assert.Equal(1, alpha);
		// The fade begins once the foam is falling and its sin is below 0.45.
		Assert.True(wave.foamReleaseS.foamScaleSin < 0.45f && thought.falling);
		Assert.True(thought.myRen.material.color.a < 1);
		Assert.Equal("the sea", text.text);
		Assert.True(SceneTests.Until(() => text.text == "", 3));
		var held = scene.waveCenter.WaveThought(1, "held");
		// FreezeText(false) keeps the text fully visible, and FreezeText(true) clears it.
		held.FreezeText(false);
		Player.Run(1);
		Assert.Equal(1, held.myRen.material.color.a);
		held.FreezeText(true);
		Assert.Equal("", held.GetComponent<TextMesh>().text);
		scene.waveCenter.WaveThought(2, "gone");
		scene.waveCenter.HideThoughts();
		Assert.All(BeachScene.Children<TextMesh>(scene.thoughts), t => Assert.Equal("", t.text));
	}

	[Fact]
	public void WaveInitHomesUnderWavesAndToTheShore ()
	{
		Player.Reset();
		var waves = BeachScene.Make("Waves");
		BeachScene.Make("Shore", null, 3, 0, 4);
		var wave = BeachScene.Make("Wave").AddComponent<WaveInit>();
		// On the first step the wave is expected to parent itself under "Waves". InitWave then
		// moves it to the shore at (3, 0, 4).
		Player.Step(0.02f);
		Assert.Same(waves.transform, wave.transform.parent);
		wave.InitWave();
		Assert.Equal(new Vector3(3, 0, 4), wave.transform.position);
	}

	[Fact]
	public void AnimateFoamScrollsItsOwnMaterial ()
	{
		var wave = Waves(0)[0];
		Player.Run(10);
		var own = wave.foamSurfaceR.material;
		// After 10 s the offsets are 1 for _foam and −0.5 for _foam2. The prefab's shared material
		// keeps 0.
		Assert.Equal(Time.time * 0.1f, own.GetTextureOffset("_foam").y, 4);
		Assert.Equal(Time.time * -0.05f, own.GetTextureOffset("_foam2").y, 4);
		Assert.Equal(0, scene.wavePrefab.transform.Find("Foam").GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_foam").y);
	}
}
