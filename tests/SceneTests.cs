/*
 * Provides the shared helpers the other test classes use (building the outdoor scene, stepping
 * until a condition holds, capturing log output and comparing vectors) plus one whole-scene run.
 * Tests run one at a time because they share static players, settings and console output.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SceneTests
{
	public static BeachScene Outdoors (int quality, int seed = 1)
	{
		Player.Reset();
		Random.seed = seed;
		QualitySettings.SetQualityLevel(quality);
		return BeachScene.Build();
	}

	/// <summary>
	/// Steps frames until the condition holds, for at most the given seconds.
	/// </summary>
	public static bool Until (System.Func<bool> done, float seconds)
	{
		for (var t = 0f; !done(); t += 0.02f)
		{
			if (t > seconds) return false;
			Player.Step(0.02f);
		}
		return true;
	}

	/// <summary>
	/// What the action writes to the log.
	/// </summary>
	internal static string Logged (System.Action action)
	{
		var log = new System.IO.StringWriter();
		var console = System.Console.Out;
		System.Console.SetOut(log);
		// Console output is restored in finally, so it is restored even when the action throws.
		try {action();}
		finally {System.Console.SetOut(console);}
		return log.ToString();
	}

	internal static void Near (Vector3 expected, Vector3 actual) {Assert.True(Vector3.Distance(expected, actual) < 1e-3f, expected + " != " + actual);}

	[Fact]
	public void OutdoorSceneRunsGullsWavesAndMusic ()
	{
		var scene = Outdoors(1);
		Player.Run(12);
		Assert.Equal(24, scene.waves.childCount);
		Assert.True(scene.beach.childCount > 0);
		Assert.InRange(scene.flock.transform.childCount, 1, 8);
		Assert.Equal(1, scene.mixer.mTracks[3].volume);
		Assert.Contains(GUI.drawn, d => d.Value == "beach theme");
	}
}
