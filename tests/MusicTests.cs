/*
 * Checks the music mixer, the beach music, the mixer interface, the volume fade and the collision
 * sound, either in the outdoor scene from SceneTests.Outdoors or in objects made by hand after
 * Player.Reset. Frames are stepped with Player.Step, and the checks read the mixer's arrays
 * indexed by track number (mGroups, mTracks, mClips, lengths, volumes, playing), GUI.drawn and the
 * console log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MusicTests
{
	BeachScene scene;
	MusicMixer mixer;

	/// <summary>
	/// Builds the scene at quality 0, runs one frame, and keeps the scene's mixer in the field for
	/// the checks.
	/// </summary>
	MusicMixer Mixer ()
	{
		scene = SceneTests.Outdoors(0);
		Player.Step(0.02f);
		return mixer = scene.mixer;
	}

	// Steps fixed frames while the check holds for each.
	static void Steps (int count, System.Action check = null)
	{
		for (var i = 0; i < count; i++)
		{
			Player.Step(0.02f);
			// The check runs after each frame, so a failing one stops the test at the first frame
			// where it does not hold.
			if (check != null) check();
		}
	}

	[Fact]
	public void MixerMakesALoopingSilentTrackPerClipInGroups ()
	{
		Mixer();
		// Eighteen entries, one per track 0 to 17: tracks 5, 6 and 7 share group 3, and tracks 9
		// to 16 share group 5.
		Assert.Equal(new[] {1, 1, 2, 2, 2, 3, 3, 3, 4, 5, 5, 5, 5, 5, 5, 5, 5, 6}, mixer.mGroups);
		var track = mixer.transform.Find("Music Track 6").GetComponent<AudioSource>();
		Assert.Same(mixer.mTracks[6], track);
		Assert.Same(mixer.mClips[6], track.clip);
		Assert.True(track.loop && !track.isPlaying && track.volume == 0);
		// The length of track 6 is expected to equal its clip's sample count.
		Assert.Equal(mixer.mClips[6].samples, mixer.lengths[6]);
	}

	[Fact]
	public void TrackStartsInStepWithItsGroupWrappedIntoItsLength ()
	{
		Mixer();
		mixer.Music(5, true, 1);
		// Track 5 is set 49 seconds in at 44100 samples per second.
		mixer.mTracks[5].timeSamples = 44100 * 49;
		mixer.Music(7, true, 1);
		// Track 7 is in the same group as track 5, and 49 seconds wrapped into track 7's length is
		// expected to give 3 seconds, 132300 samples.
		Assert.Equal(44100 * 3, mixer.mTracks[7].timeSamples);
		mixer.Music(9, true, 1);
		// Nothing in track 9's group is playing, so it starts at sample 0.
		Assert.Equal(0, mixer.mTracks[9].timeSamples);
	}

	[Fact]
	public void FaderStepsToTargetThenStopsOrPausesAtZero ()
	{
		Mixer();
		mixer.Music(6, true, 0.3f);
		mixer.Music(10, true, 0.3f);
		Steps(20);
		// After 20 frames the volume is expected at 0.1, compared to three decimals.
		Assert.Equal(0.1f, mixer.mTracks[6].volume, 3);
		// For the next 60 frames the volume must never pass the 0.3 target, and then it must equal
		// it exactly.
		Steps(60, () => Assert.True(mixer.mTracks[6].volume <= 0.3f));
		Assert.Equal(0.3f, mixer.mTracks[6].volume);
		mixer.Music(6, false, 0);
		mixer.Music(10, false, 0);
		Steps(62);
		Assert.False(mixer.mTracks[6].isPlaying || mixer.mTracks[10].isPlaying);
		// Both tracks fade to 0 and stop playing, but track 6 is expected back at sample 0 while
		// track 10 keeps its position.
		Assert.Equal(0, mixer.mTracks[6].timeSamples);
		Assert.True(mixer.mTracks[10].timeSamples > 0);
		// Setting a volume directly with no Music call is expected to start track 17 within one
		// frame and bring it to 0.2 within 45 more.
		mixer.volumes[17] = 0.2f;
		Steps(1);
		Assert.True(mixer.mTracks[17].isPlaying);
		Steps(45);
		Assert.Equal(0.2f, mixer.mTracks[17].volume);
	}

	[Fact]
	public void BeachMusicMutesOthersAndFadesBeachTracksIn ()
	{
		Mixer();
		var beach = scene.beachMusic;
		// Range(5, 12) covers tracks 5 to 16; they must all be stopped and silent once the beach
		// music has run its first frame.
		Assert.True(Enumerable.Range(5, 12).All(i => !mixer.playing[i] && mixer.volumes[i] == 0));
		// The beach volume is expected below 1 after 9 more frames and exactly 1 after the tenth.
		Steps(9);
		Assert.True(beach.beachVolume < 1);
		Steps(1);
		Assert.Equal(1, beach.beachVolume);
		beach.SetVolumeFade(1, 0.5f, 0.3f);
		// For 200 frames no mixer volume of tracks 0 to 4 may rise above the beach volume set for
		// that track.
		Steps(200, () => Assert.True(Enumerable.Range(0, 5).All(i => mixer.volumes[i] <= beach.beachVolumes[i])));
		Assert.Equal(new[] {0, 0.5f, 0, 1, 0.6f}, mixer.volumes.Take(5));
		Assert.Equal(1, mixer.mTracks[3].volume);
		beach.SetFades(-1, 0.9f, 2, 0.5f, -1, 0.9f);
		beach.SetVolumes(-1, 0.9f, -1, 0.9f, 2, 0.7f);
		// Compared with the volumes checked above, only index 2 differs, becoming 0.5 in the fade
		// factors and 0.7 in the beach volumes.
		Assert.Equal(new[] {0.3f, 0.3f, 0.5f, 0.1f, 0.03f}, beach.fadeFactors);
		Assert.Equal(new[] {0, 0.5f, 0.7f, 1, 0.6f}, beach.beachVolumes);
	}

	[Fact]
	public void BeachMusicInsideIsFullAtOnce ()
	{
		scene = SceneTests.Outdoors(0);
		scene.beachMusic.interior = true;
		// The beach music is made interior and inactive before the first frame, so its first
		// frames run only when it is activated below, with track 6 already playing.
		scene.beachMusic.gameObject.SetActive(false);
		Player.Step(0.02f);
		scene.mixer.Music(6, true, 0.5f);
		scene.beachMusic.gameObject.SetActive(true);
		Player.Step(0.02f);
		Assert.Equal(1, scene.beachMusic.beachVolume);
		Assert.True(scene.mixer.playing[6]);
	}

	[Fact]
	public void WithoutMixerBeachMusicAndInterfaceSwitchOff ()
	{
		Player.Reset();
		var beach = BeachScene.Make("Beach music");
		var music = beach.AddComponent<BeachMusic>();
		// One five-element array of zeros serves as both the volumes and the fade factors.
		music.beachVolumes = music.fadeFactors = new float[5];
		var face = BeachScene.Make("Interface");
		face.AddComponent<MixerInterface>();
		Player.Step(0.02f);
		// With no mixer in the scene, one frame is expected to leave both objects inactive.
		Assert.False(beach.active || face.active);
	}

	[Fact]
	public void MixerInterfaceFindsTheDevMixerAndDrivesIt ()
	{
		scene = SceneTests.Outdoors(0);
		// The mixer's grandparent moves under a new root named "_dev", where the interface is
		// expected to find it.
		scene.mixer.transform.parent.parent = BeachScene.Make("_dev").transform;
		var face = BeachScene.Make("Interface").AddComponent<MixerInterface>();
		Player.Step(0.02f);
		Assert.Same(scene.mixer, face.mixer);
		face.SetVolume(6, 0.4f);
		Assert.Equal(0.4f, scene.mixer.volumes[6]);
		face.PlayTrack(7, true, 0.5f);
		Assert.True(scene.mixer.mTracks[7].isPlaying);
		face.StopAll();
		Assert.True(scene.mixer.volumes.All(v => v == 0) && !scene.mixer.playing.Any(p => p));
	}

	[Fact]
	public void PanelListsTracksAndItsControlsPlayThem ()
	{
		Mixer();
		Player.Step(0.02f);
		// Rows are 20 apart, so y from 120 up to 140 is the row of track 6.
		var row = GUI.drawn.Where(d => d.Key.y >= 120 && d.Key.y < 140).Select(d => d.Value);
		// The fourth cell is 48 seconds at 44100 samples per second: 48 × 44100 = 2116800.
		Assert.Equal(new[] {"6", "story piano", "48", "2116800", "[ ]", "0", "0", "0"}, row);
		// 18 tracks with 8 cells each give 144 cells, found by their y being a multiple of 20 or 6
		// past one.
		Assert.Equal(18 * 8, GUI.drawn.Count(d => d.Key.y % 20 == 0 || d.Key.y % 20 == 6));
		GUI.Click(265, 125);
		// The click is read by that frame's OnGUI and then cleared by Step, so each click acts on
		// one frame only.
		Player.Step(0.02f);
		Assert.True(mixer.mTracks[6].isPlaying && mixer.volumes[6] == 1);
		GUI.Click(265, 125);
		Player.Step(0.02f);
		// A second click on the same point turns track 6 off and sets its volume to 0.
		Assert.True(!mixer.playing[6] && mixer.volumes[6] == 0);
		GUI.Click(610, 130);
		Player.Step(0.02f);
		Assert.True(mixer.playing[6] && mixer.volumes[6] == 0.5f);
	}

	[Fact]
	public void VolumeFadeRisesToTarget ()
	{
		Player.Reset();
		var source = BeachScene.Make("Sound").AddComponent<AudioSource>();
		// 44100 samples in one channel at 44100 Hz make a one-second clip.
		source.clip = AudioClip.Create("sound", 44100, 1, 44100, false);
		var fade = source.gameObject.AddComponent<VolumeFade>();
		fade.targetVolume = 0.5f;
		fade.fadeSpeed = 0.25f;
		Player.Run(1);
		// At 0.25 per second, one second of frames gives 0.25, within three decimals.
		Assert.Equal(0.25f, source.volume, 3);
		Assert.True(source.isPlaying);
		Player.Run(1.1f);
		Assert.Equal(0.5f, source.volume);
		// After 1.1 more seconds the volume sits exactly at 0.5 and the fade has switched itself
		// off.
		Assert.False(fade.enabled);
	}

	[Fact]
	public void CollisionSoundFollowsImpactSpeed ()
	{
		Player.Reset();
		var piece = BeachScene.Make("Piece");
		var sound = piece.AddComponent<CollisionSound>();
		sound.pieceAudio = piece.AddComponent<AudioSource>();
		var log = SceneTests.Logged(() =>
		{
			piece.SendMessage("OnCollisionEnter", new Collision {relativeVelocity = new Vector3(0, 0.4f, 0)});
			// A speed of 0.4 starts no sound, while 1.25 is expected to play at volume 0.5.
			Assert.False(sound.pieceAudio.isPlaying);
			piece.SendMessage("OnCollisionStay", new Collision {relativeVelocity = new Vector3(0, 1.25f, 0)});
			Assert.True(sound.pieceAudio.isPlaying);
			Assert.Equal(0.5f, sound.pieceAudio.volume);
			piece.SendMessage("OnCollisionStay", new Collision {relativeVelocity = new Vector3(0, 3, 0)});
			piece.SendMessage("OnCollisionEnter", new Collision {relativeVelocity = new Vector3(3, 0, 0)});
		});
		Assert.Equal(1, sound.pieceAudio.volume);
		// Four collisions are sent but only two log lines are expected, one at volume 0.5 and one
		// at 1.
		Assert.Equal(new[] {"table sound: 0.5 @ 0", "table sound: 1 @ 0"}, log.Split('\n', System.StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()));
	}
}
