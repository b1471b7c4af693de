/*
 * Drives the gull flock of the outdoor scene from SceneTests.Outdoors frame by frame with
 * Player.Step and Player.Run, and checks positions, the currentState number and which model child
 * of a gull is active. Each test begins with Flock, which fills the scene and gulls fields, so
 * every check reads that one flock. The key test fixes how the state numbers line up with input:
 * after "i" every gull is at 0, after "o" at 1, after "p" at 2.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GullTests
{
	BeachScene scene;
	Gull_behaviour[] gulls;

	// The outdoor flock after its first two frames (placed, then started), with the avatar 30 along z: near enough for the
	// standing checks, too far to startle.
	Gull_behaviour[] Flock (int quality)
	{
		// The shore line is placed before the first frame runs, so the flock is laid out against
		// it from the start.
		scene = SceneTests.Outdoors(quality);
		scene.shoreLine.position = new Vector3(0, 1, 0);
		Player.Step(0.02f);
		// The avatar moves away between the two frames, so the second frame already sees it far
		// from the flock.
		Away();
		Player.Step(0.02f);
		return gulls = BeachScene.Children<Gull_behaviour>(scene.flock.transform);
	}

	/// <summary>
	/// The offset (6, 0, 30) puts the avatar about 30.6 from the landing centre, since the square
	/// root of 6² + 30² = 936 is about 30.6.
	/// </summary>
	void Away () {scene.avatar.transform.position = scene.landingCenter.position + new Vector3(6, 0, 30);}

	/// <summary>
	/// Find gives null when the gull has no child of that name, and reading gameObject then throws,
	/// so a missing model fails the test instead of reading as hidden.
	/// </summary>
	static bool Shows (Gull_behaviour gull, string model) {return gull.transform.Find(model).gameObject.active;}

	[Fact]
	public void FlockFillsItsGridOnTheFloorFacingTheWind ()
	{
		Flock(3);
		Assert.InRange(scene.landingCenter.position.z, -50, 50);
		// The name pattern allows rows 0 to 3 and columns 0 to 7, which is 32 names at most, the
		// top of this range.
		Assert.InRange(gulls.Length, 20, 32);
		Assert.All(gulls, g => Assert.Matches(@"^Gull [0-3]-[0-7]$", g.name));
		// A yaw within 5 degrees of 270 is expected for every gull.
		Assert.All(gulls, g => Assert.InRange(g.transform.localEulerAngles.y, 265, 275));
		Assert.All(gulls, g => Assert.Equal(0, g.transform.position.y, 3));
		Assert.All(gulls, g => Assert.True(Shows(g, "Standing") && !Shows(g, "Soaring") && g.GetComponent<Animation>().IsPlaying("idle")));
	}

	[Fact]
	public void StandingGullHopsFlapsAndSettlesBack ()
	{
		Flock(1);
		Gull_behaviour hopper = null;
		// Waits up to 1500 frames, 30 seconds at 0.02, for a gull that is still in state 0 yet has
		// risen above 0.2; if none does, hopper stays null and Shows throws.
		for (var t = 0; hopper == null && t < 1500; t++)
		{
			Player.Step(0.02f);
			hopper = gulls.FirstOrDefault(g => g.currentState == 0 && g.transform.position.y > 0.2f);
		}
		Assert.True(Shows(hopper, "Flapping"));
		// Run rounds 3.6 / 0.02 to 180 frames.
		Player.Run(3.6f);
		Assert.Equal(0, hopper.transform.position.y, 3);
		Assert.True(Shows(hopper, "Standing") && hopper.GetComponent<Animation>().IsPlaying("idle"));
	}

	[Fact]
	public void AvatarStartlesGullThatSoarsOffAlongTheShoreAndWraps ()
	{
		var gull = Flock(0)[0];
		var start = gull.transform.position;
		scene.avatar.transform.position = start;
		// 2 seconds with the avatar on the gull, 100 frames; the avatar then leaves before the
		// state is checked.
		Player.Run(2);
		Away();
		Assert.Equal(1, gull.currentState);
		Player.Run(8);
		// After 8 more seconds the gull must be at lower x, higher y and more than 20 further
		// along z than where it stood.
		Assert.True(gull.transform.position.x < start.x && gull.transform.position.y > start.y && gull.transform.position.z > start.z + 20);
		scene.avatar.transform.position = gull.transform.position - new Vector3(0, 0, 95);
		Player.Step(0.02f);
		// With the avatar 95 behind along z the soaring model's alpha is expected near 0.5,
		// compared at one decimal place.
		Assert.Equal(0.5f, gull.transform.Find("Soaring").GetComponent<Renderer>().material.color.a, 1);
		scene.avatar.transform.position = gull.transform.position - new Vector3(0, 0, 101);
		Player.Step(0.02f);
		// One frame after the avatar is 101 behind, the gull is expected exactly 100 ahead of the
		// avatar along z.
		Assert.Equal(scene.avatar.transform.position.z - 100, gull.transform.position.z, 3);
	}

	[Fact]
	public void SoaringGullLandsUnderTheSpotAndTheSpotMovesOut ()
	{
		var gull = Flock(0)[0];
		gull.SoarAway();
		Player.Run(2);
		scene.landingCenter.position = gull.transform.position + new Vector3(0, 0, 8);
		scene.landingSpot.localPosition = new Vector3(0, 0, 2);
		// The spot's world position is read before the landing, so the later check compares
		// against where the spot was when the gull came down.
		var under = scene.landingSpot.position;
		Player.Run(0.6f);
		Assert.Equal(3, gull.currentState);
		Assert.Equal(1, scene.spot.landedCount);
		// The spot's local z is expected to go from the 2 set above to 0.2 after this one landing.
		Assert.Equal(0.2f, scene.landingSpot.localPosition.z, 4);
		Player.Run(12);
		Assert.Equal(0, gull.currentState);
		Assert.True(Vector3.Distance(gull.transform.position, new Vector3(under.x, 0, under.z)) < 0.05f);
		Assert.False(gull.GetComponent<Gull_land>().enabled);
	}

	[Fact]
	public void LandingCenterMovesAwayFromTheAvatarAlongTheShore ()
	{
		Flock(0);
		scene.spot.GullHasLanded();
		scene.spot.GullHasLanded();
		Assert.Equal(0.4f, scene.landingSpot.localPosition.z, 4);
		// The avatar stands 3 along x and 5 along z from the centre, about 5.8 away; after 1
		// second the centre is expected back on x = 0, 30 to 40 along z from the avatar, with the
		// count cleared and the spot at 0.1.
		scene.avatar.transform.position = scene.landingCenter.position + new Vector3(3, 0, 5);
		Player.Run(1);
		var center = scene.landingCenter.position;
		Assert.Equal(0, center.x);
		Assert.InRange(Mathf.Abs(center.z - scene.avatar.transform.position.z), 30, 40);
		Assert.Equal(0, scene.spot.landedCount);
		Assert.Equal(0.1f, scene.landingSpot.localPosition.z);
	}

	[Fact]
	public void AllFlyTurnsClimbsAndWrapsRoundTheAvatar ()
	{
		Flock(2);
		scene.avatar.transform.position = new Vector3(6, 0, 300);
		scene.flock.AllFly();
		Player.Run(10);
		// After 10 seconds every gull must be in state 2 at a height strictly between 3 and 8.
		Assert.All(gulls, g => Assert.True(g.currentState == 2 && g.transform.position.y > 3 && g.transform.position.y < 8));
		Player.Run(30);
		Assert.All(gulls, g => Assert.InRange(Vector3.Distance(g.transform.position, scene.avatar.transform.position), 10, 101));
	}

	[Fact]
	public void KeysSetEveryGullStandingSoaringFlying ()
	{
		Flock(1);
		foreach (var key in new[] {"p", "i", "o"})
		{
			// Step calls Input.NextFrame first, so a key released before a frame is seen by
			// GetKeyUp in that same frame and one step per key is enough.
			Input.Release(key);
			Player.Step(0.02f);
			Assert.All(gulls, g => Assert.Equal(key == "i" ? 0 : key == "o" ? 1 : 2, g.currentState));
		}
	}

	[Fact]
	public void AvatarStartlesOnlyWithinTen ()
	{
		var gull = Flock(0)[0];
		scene.avatar.transform.position = gull.transform.position + new Vector3(0, 0, 10);
		Player.Step(0.02f);
		// BewareOfAvatar is called directly, 200 times, with the avatar exactly 10 away; the gull
		// must still be in state 0.
		for (var i = 0; i < 200; i++) gull.BewareOfAvatar();
		Assert.Equal(0, gull.currentState);
		scene.avatar.transform.position = gull.transform.position + new Vector3(0, 0, 0.9f);
		Player.Step(0.02f);
		// At 0.9 away, up to 30 calls are made and the loop stops as soon as the state leaves 0.
		for (var i = 0; i < 30 && gull.currentState == 0; i++) gull.BewareOfAvatar();
		Assert.Equal(1, gull.currentState);
	}

	[Fact]
	public void FlapStartedBeforeTakeOffNeverForcesIdle ()
	{
		var gull = Flock(0)[0];
		var anim = gull.GetComponent<Gull_anim>();
		anim.StartCoroutine(anim.FlapWhileStanding(0.2f));
		gull.SoarAway();
		// The flap coroutine started before the take-off must not hide the flapping model 1.2
		// seconds later, and 0.2 seconds after that the gull must show only the soaring model with
		// idle not playing.
		Player.Run(1.2f);
		Assert.True(Shows(gull, "Flapping"));
		Player.Run(0.2f);
		Assert.True(Shows(gull, "Soaring") && !Shows(gull, "Standing"));
		Assert.False(gull.GetComponent<Animation>().IsPlaying("idle"));
	}

	[Fact]
	public void FlyingGullWrapsToTheViewDistanceOnTheFarSide ()
	{
		var gull = Flock(0)[0];
		var avatar = scene.avatar.transform.position = new Vector3(0, 0, 500);
		// The gull starts 30 along x and 100 along z from the avatar, about 104.4 away across the
		// ground, just beyond the 100 checked below.
		gull.transform.position = new Vector3(30, 6, 600);
		gull.GetComponent<Gull_fly>().Zap();
		var p = gull.transform.position;
		Assert.Equal(6, p.y);
		// Precision 0 compares the ground distance to 100 after rounding to a whole number.
		Assert.Equal(100, Vector3.Distance(new Vector3(p.x, 0, p.z), avatar), 0);
		// The point 100 from the avatar directly opposite the start would be about (-28.7, 404.2),
		// since 30 and 100 scaled by 100 / 104.4 give 28.7 and 95.8; these bounds accept it.
		Assert.True(p.z < 410 && p.x < -25);
	}
}
