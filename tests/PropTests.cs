/*
 * Exercises small scene props by adding each one to a fresh object and advancing simulated time
 * with Player. The checks are on the values the props leave behind: material offsets and colours,
 * transforms, active flags, requested level names and log output. Each test begins with
 * Player.Reset(), so objects and the clock from one test do not carry into the next.
 */
using UnityEngine;
using Xunit;

public class PropTests
{
	/// <summary>
	/// Makes a named scene object and returns the newly added component, so each test can set its
	/// public fields before the first frame runs.
	/// </summary>
	static T Prop<T> (string name = "Prop") where T : Component
	{
		return BeachScene.Make(name).AddComponent<T>();
	}

	[Fact]
	public void MaterialsScrollAndPulseWithTime ()
	{
		Player.Reset();
		var smoke = Prop<CigSmoke>();
		// The shared material is captured before any frame runs, so the test can later show that
		// scrolling changed only the renderer's own material and left this one at offset 0.
		var asset = (smoke.smokeR = BeachScene.Show(smoke.gameObject)).sharedMaterial;
		var sand = Prop<positionToTexture>();
		sand.myRenderer = BeachScene.Show(sand.gameObject);
		// The walker sits at z = 10. With moveFactor 0.05 the expected sand offset x is 10 × 0.05
		// = 0.5.
		sand.myParentT = BeachScene.Make("Walker", null, 0, 0, 10).transform;
		sand.texName = "_Sand";
		sand.moveFactor = 0.05f;
		var glow = Prop<LerpColor>();
		glow.myRen = BeachScene.Show(glow.gameObject);
		glow.color2 = new Color(1, 0, 0);
		glow.lerpSpeed = 2;
		var tank = Prop<introTank>();
		tank.tankR = BeachScene.Show(tank.gameObject);
		Player.Run(0.2f);
		// At 0.2 s the red channel should equal sin(0.2) × lerpSpeed ≈ 0.397. After a further 0.8
		// s it should be exactly color2.
		Assert.Equal(Mathf.Sin(0.2f) * 2, glow.myRen.material.color.r, 3);
		Player.Run(0.8f);
		// After 1 s in total the smoke offset is expected at −0.5, which is a rate of −0.5 per
		// second.
		Assert.Equal(-0.5f, smoke.smokeR.material.GetTextureOffset("_MainTex").y, 4);
		Assert.Equal(0, asset.GetTextureOffset("_MainTex").y, 4);
		Assert.Equal(0.5f, sand.myRenderer.material.GetTextureOffset("_Sand").x, 4);
		Assert.Equal(new Color(1, 0, 0), glow.myRen.material.color);
		Assert.InRange(tank.tankR.material.GetFloat("_Density"), -0.01f, 0.03f);
	}

	[Fact]
	public void LightSwaysObjectsSpinAndDrift ()
	{
		Player.Reset();
		var light = Prop<SwingLight>();
		light.transform.localPosition = new Vector3(1, 2, 0);
		var spin = Prop<rotate>();
		spin.mySpeed = 90;
		var drift = Prop<test>();
		drift.mySpeed = 3;
		Player.Run(1);
		// The light starts at x = 1, and after 1 s it should have swayed by sin(1) × 0.02 ≈
		// 0.0168.
		Assert.Equal(1 + Mathf.Sin(1) * 0.02f, light.transform.localPosition.x, 4);
		// A speed of 90 run for 1 s gives a yaw of 90°. The drift speed of 3 gives z = 3.
		Assert.Equal(90, spin.transform.eulerAngles.y, 1);
		Assert.Equal(3, drift.transform.position.z, 3);
	}

	[Fact]
	public void KeysStartAndComponentsSwitchObjects ()
	{
		Player.Reset();
		var toggle = Prop<DevToggle>();
		BeachScene.Show(toggle.gameObject);
		var hidden = Prop<DisableOnStart>();
		var child = BeachScene.Make("Child", hidden.transform);
		var switcher = Prop<SwitchWithMe>();
		switcher.myFellow = BeachScene.Make("Fellow");
		// Releasing "r" before the first step is what should hide the toggled renderer.
		Input.Release("r");
		Player.Step(0.02f);
		Assert.False(toggle.renderer.enabled);
		Assert.False(hidden.gameObject.active || child.active);
		// The fellow's active flag follows the switcher's enabled flag in both directions.
		switcher.enabled = false;
		Assert.False(switcher.myFellow.active);
		switcher.enabled = true;
		Assert.True(switcher.myFellow.active);
	}

	[Fact]
	public void LevelsAreAskedForTwoSecondsAfterStart ()
	{
		foreach (var level in new[] {"exterior", "interior"})
		{
			Player.Reset();
			// The loop resets between levels, so each loader starts its own two-second count.
			// Nothing is asked at 1.98 s, and the level is asked by 2.02 s.
			if (level == "exterior") Prop<LoadExterior>();
			else Prop<q>();
			Player.Run(1.98f);
			Assert.Null(Application.levelAsked);
			Player.Run(0.04f);
			Assert.Equal(level, Application.levelAsked);
		}
	}

	[Fact]
	public void HelpersJoinStepPlayAndLog ()
	{
		Player.Reset();
		Assert.Equal("1,2,3", Prop<c>().ArrayToString(new[] {1, 2, 3}));
		var feet = Prop<footsteps>();
		// Message argument 0 marks the left step and 1 marks the right.
		feet.gameObject.SendMessage("OnFootStrike", 0);
		Assert.True(feet.stepL && !feet.stepR);
		feet.gameObject.SendMessage("OnFootStrike", 1);
		Assert.True(feet.stepR);
		var player = Prop<u>();
		player.anim = BeachScene.Animate(player.gameObject, BeachScene.Clip("wave", WrapMode.Loop), BeachScene.Clip("bow", WrapMode.Loop));
		player.animNames = new[] {"wave", "bow"};
		player.PlayAnims();
		// After PlayAnims only "bow" is expected to be playing, not "wave".
		Assert.True(player.anim.IsPlaying("bow") && !player.anim.IsPlaying("wave"));
		Prop<name>();
		var log = SceneTests.Logged(() => Player.Run(0.04f));
		// Carriage returns are removed so the expected two device-name lines match on any newline
		// convention.
		Assert.Equal(SystemInfo.deviceName + "\n" + SystemInfo.deviceName + "\n", log.Replace("\r", ""));
	}

	[Fact]
	public void ApparitionsMoveAsTheirIdSays ()
	{
		Player.Reset();
		var shows = new showApparition[4];
		// Each apparition gets its own holder at x = 10, so positions can be read relative to that
		// holder.
		for (var i = 0; i < 4; i++) shows[i] = BeachScene.Make("Apparition", BeachScene.Make("Holder", null, 10).transform).AddComponent<showApparition>();
		Player.Step(0.02f);
		shows[0].StartShow(0);
		shows[1].StartShow(1);
		// The expected results by id after 1 s are: id 0 moves local z to 0.15; id 1 turns its
		// parent 3°; id 9 reaches world x 12; id 16 stays at the holder (10, 0, 0).
		shows[2].StartShow(9);
		shows[3].StartShow(16);
		Player.Run(1);
		Assert.Equal(0.15f, shows[0].transform.localPosition.z, 3);
		Assert.Equal(3, shows[1].transform.parent.localEulerAngles.y, 2);
		Assert.Equal(12, shows[2].transform.position.x, 3);
		SceneTests.Near(new Vector3(10, 0, 0), shows[3].transform.position);
		// Once StopShow is called, another second must leave z at 0.15.
		shows[0].StopShow();
		Player.Run(1);
		Assert.Equal(0.15f, shows[0].transform.localPosition.z, 3);
	}

	[Fact]
	public void WalkMovesTheAvatarForwardOnlyWhileItPlays ()
	{
		var scene = SceneTests.Outdoors(0);
		var avatar = scene.avatar.transform;
		// A yaw of 90° points forward along +x, so x should only grow while z stays at 0.
		avatar.eulerAngles = new Vector3(0, 90, 0);
		scene.walk.transform.localScale = new Vector3(1, 1, 2);
		scene.walk.AddClip(BeachScene.Clip("stand"), "stand");
		scene.walk.Play("walk");
		var x = avatar.position.x;
		for (var i = 0; i < 100; i++)
		{
			Player.Step(0.02f);
			Assert.True(avatar.position.x >= x);
			x = avatar.position.x;
			// On every step the walk object's local z must cancel the Root child's local z.
			Assert.Equal(-scene.walk.transform.Find("Root").localPosition.z, scene.walk.transform.localPosition.z);
		}
		// 100 steps of 0.02 s is 2 s of walking, which is expected to move x between 4.4 and 4.8
		// beyond 6.
		Assert.InRange(x - 6, 4.4f, 4.8f);
		Assert.Equal(0, avatar.position.z, 3);
		scene.walk.Play("stand");
		// The 0.1 s run lets the switch to "stand" settle before x is sampled again for the
		// no-movement check.
		Player.Run(0.1f);
		x = avatar.position.x;
		Player.Run(1);
		Assert.Equal(x, avatar.position.x);
	}
}
