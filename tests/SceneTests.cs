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
