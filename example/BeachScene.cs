// The outdoor scene as the level holds it, built on the engine stand-in. Art is a blank placeholder:
// plain materials and textures, and animation clips whose curves give the motion the scripts wait
// for.
using UnityEngine;

/// <summary>
/// Build fills the public fields in a fixed order. BuildShore must run first: the gulls and waves
/// read avatar and shoreLine, and BuildWaves reads Camera.main, which needs the camera tagged
/// MainCamera that BuildShore creates.
/// </summary>
public class BeachScene
{
	/// <summary>
	/// As a mask this layer is 1 &lt;&lt; 8 = 256. The floor's layer and every floorMask below are
	/// derived from it, so they stay in step.
	/// </summary>
	public const int floorLayer = 8;
	public GameObject avatar, gullPrefab, wavePrefab, thoughtPrefab;
	public Transform shoreLine, waves, thoughts, beach, landingCenter, landingSpot;
	public Gull_flock flock;
	public Gull_spot spot;
	public WaveCenter waveCenter;
	public BeachWetness wetness;
	public MusicMixer mixer;
	public BeachMusic beachMusic;
	public Animation walk;

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are taken relative to the parent. With
	/// a null parent they are world coordinates.
	/// </summary>
	public static GameObject Make (string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Each call makes its own Diffuse material named after the object, so no two renderers share a
	/// material.
	/// </summary>
	public static Renderer Show (GameObject go)
	{
		var r = go.AddComponent<Renderer>();
		r.sharedMaterial = new Material(Shader.Find("Diffuse")) {name = go.name};
		return r;
	}

	public static AnimationClip Clip (string name, WrapMode wrap = WrapMode.Once)
	{
		return new AnimationClip {name = name, wrapMode = wrap};
	}

	/// <summary>
	/// A clip whose curve moves one local position axis of the transform at that path.
	/// </summary>
	public static AnimationClip Move (string name, string path, string property, float from, float to, float length, WrapMode wrap = WrapMode.Once)
	{
		// The curve is linear from `from` at time 0 to `to` at `length`. For the walk clip that
		// means z goes from 0 to 1.2 over 1 second.
		var clip = Clip(name, wrap);
		clip.SetCurve(path, typeof(Transform), property, AnimationCurve.Linear(0, from, length, to));
		return clip;
	}

	public static Animation Animate (GameObject go, params AnimationClip[] clips)
	{
		var a = go.AddComponent<Animation>();
		foreach (var clip in clips) a.AddClip(clip, clip.name);
		return a;
	}

	/// <summary>
	/// That component of each child, in order.
	/// </summary>
	public static T[] Children<T> (Transform parent) where T : Component
	{
		// The array is sized from childCount at the time of the call, so children added later are
		// missed. A child without a T gives a null entry.
		var found = new T[parent.childCount];
		for (var i = 0; i < found.Length; i++) found[i] = parent.GetChild(i).GetComponent<T>();
		return found;
	}

	public static BeachScene Build ()
	{
		var s = new BeachScene();
		s.BuildShore();
		s.BuildGulls();
		s.BuildWaves();
		s.BuildMusic();
		return s;
	}

	void BuildShore ()
	{
		avatar = Make("Avatar", null, 6);
		var character = Make("Character", avatar.transform);
		Make("Root", character.transform);
		// The path "Root" is resolved under Character. The clip loops, so Root's z ramps 0 to 1.2
		// every second and then jumps back to 0.
		walk = Animate(character, Move("walk", "Root", "localPosition.z", 0, 1.2f, 1, WrapMode.Loop));
		var walker = character.AddComponent<walkAnimation>();
		walker.avatarT = avatar.transform;
		walker.animationRoot = character.transform.Find("Root");
		walker.characterParent = character.transform;
		walker.animName = "walk";
		// Shore Line sits at the origin under its Shore parent, and the flock and Gull_spot both
		// read it.
		shoreLine = Make("Shore Line", Make("Shore").transform).transform;
		// A unit box scaled to 1 high and centred at y -0.5 has its top face at y 0.
		var floor = Make("Floor", null, 0, -0.5f);
		floor.transform.localScale = new Vector3(200, 1, 2000);
		floor.layer = floorLayer;
		floor.AddComponent<BoxCollider>();
		var view = Make("Main Camera", null, 14, 2);
		view.tag = "MainCamera";
		view.AddComponent<Camera>();
		// From (14, 2, 0) the camera is turned to face the world origin.
		view.transform.LookAt(Vector3.zero);
	}

	void BuildGulls ()
	{
		landingCenter = Make("Landing center").transform;
		landingSpot = Make("Landing spot", Make("Landing shore", landingCenter).transform, 0, 0, 0.1f).transform;
		spot = Make("Gull_spot").AddComponent<Gull_spot>();
		spot.landingCenterT = landingCenter;
		spot.landingShoreT = landingSpot.parent;
		spot.landingSpotT = landingSpot;
		spot.avatarT = avatar.transform;
		spot.shoreT = shoreLine;

		gullPrefab = Make("Gull");
		var gullA = Animate(gullPrefab, Clip("idle", WrapMode.Loop), Clip("take off"), Clip("flap", WrapMode.Loop), Clip("stop flapping"), Clip("land"), Clip("fold in"));
		var init = gullPrefab.AddComponent<Gull_init>();
		init.standO = Make("Standing", gullPrefab.transform);
		init.flapO = Make("Flapping", gullPrefab.transform);
		init.soarO = Make("Soaring", gullPrefab.transform);
		foreach (var model in new[] {init.standO, init.flapO, init.soarO}) Show(model);
		init.floorMask = 1 << floorLayer;
		gullPrefab.AddComponent<Gull_anim>().gullA = gullA;
		gullPrefab.AddComponent<Gull_behaviour>().avatarT = avatar.transform;
		gullPrefab.AddComponent<Gull_motion>();
		var soar = gullPrefab.AddComponent<Gull_soar>();
		soar.avatarT = avatar.transform;
		soar.landingCenterT = landingCenter;
		soar.landingSpotT = landingSpot;
		soar.soaringGullR = init.soarO.GetComponent<Renderer>();
		var fly = gullPrefab.AddComponent<Gull_fly>();
		fly.avatarT = avatar.transform;
		fly.soaringGullR = init.soarO.GetComponent<Renderer>();
		var land = gullPrefab.AddComponent<Gull_land>();
		land.landingSpotT = landingSpot;
		// Helper is a child of the prefab, so each gull copy gets its own.
		land.helperT = Make("Helper", gullPrefab.transform).transform;
		land.floorMask = 1 << floorLayer;
		land.spotS = spot;
		Player.Prefab(gullPrefab);

		flock = Make("Gull_flock").AddComponent<Gull_flock>();
		flock.shoreT = shoreLine;
		flock.landingT = landingCenter;
		flock.gullO = gullPrefab;
	}

	void BuildWaves ()
	{
		waves = Make("Waves").transform;
		beach = Make("Beach").transform;
		wetness = beach.gameObject.AddComponent<BeachWetness>();
		wetness.beachT = beach;
		thoughts = Make("Thoughts", null, 0, 1).transform;

		wavePrefab = Make("Wave");
		// The head starts at x -6, the same value at which its clip begins. The clip carries it to
		// x 1 over 3.5 seconds, once, and the empty path targets the head itself.
		var head = Make("Head", wavePrefab.transform, -6);
		Show(head);
		Animate(head, Move("WaveHead", "", "localPosition.x", -6, 1, 3.5f));
		var foam = Make("Foam", wavePrefab.transform);
		// The foam end is 3 along z, and the wetness mark sits halfway, at 1.5.
		var foamEnd = Make("Foam End", foam.transform, 0, 0, 3);
		var mark = Make("Wetness", foam.transform, 0, 0, 1.5f);
		var init = wavePrefab.AddComponent<Wave_init>();
		init.foamSurfaceR = Show(foam);
		init.foamWetnessR = Show(mark);
		init.foamWetnessT = mark.transform;
		// There are three textures for the foam surface and three for the wet mark, matched by
		// index.
		init.foamSurfaceTx = new Texture[] {new Texture2D {name = "foam 0"}, new Texture2D {name = "foam 1"}, new Texture2D {name = "foam 2"}};
		init.foamWetnessTx = new Texture[] {new Texture2D {name = "wet 0"}, new Texture2D {name = "wet 1"}, new Texture2D {name = "wet 2"}};
		foam.AddComponent<AnimateFoam>().foamR = init.foamSurfaceR;
		// Wave_init and Wave_HeadNot each hold a reference to the other, as Wave_init and
		// Wave_FoamRelease do below.
		var headNot = init.headNotS = wavePrefab.AddComponent<Wave_HeadNot>();
		headNot.headO = head;
		// The "wave" clip has no curves and sits on the prefab root, separate from the head's own
		// clip.
		headNot.waveA = Animate(wavePrefab, Clip("wave"));
		headNot.foamT = foam.transform;
		headNot.foamWetnessO = mark;
		headNot.initS = init;
		var release = init.foamReleaseS = wavePrefab.AddComponent<Wave_FoamRelease>();
		release.foamR = init.foamSurfaceR;
		release.foamT = foam.transform;
		release.headT = head.transform;
		release.foamEndT = foamEnd.transform;
		release.floorMask = 1 << floorLayer;
		release.initS = init;
		Player.Prefab(wavePrefab);

		thoughtPrefab = Make("Thought");
		thoughtPrefab.AddComponent<TextMesh>();
		thoughtPrefab.AddComponent<MoveWithWave>().myRen = Show(thoughtPrefab);
		Player.Prefab(thoughtPrefab);

		waveCenter = Make("WaveCenter", null, -3).AddComponent<WaveCenter>();
		waveCenter.waveP = wavePrefab;
		waveCenter.wavesT = waves;
		waveCenter.beachWetnessS = wetness;
		// Camera.main is only found if BuildShore has already created the tagged camera.
		waveCenter.inFrontOfCameraT = Camera.main.transform;
		waveCenter.thoughtO = thoughtPrefab;
		waveCenter.thoughtP = thoughts;
	}

	void BuildMusic ()
	{
		var names = new[] {"sea waves", "sea wind", "beach gulls", "beach theme", "beach bass", "story intro", "story piano", "story strings", "voice one",
			"night 1", "night 2", "night 3", "night 4", "night 5", "night 6", "night 7", "night 8", "end credits"};
		var mixerO = Make("-music mixer JS", Make("Music").transform);
		mixer = mixerO.AddComponent<MusicMixer>();
		mixer.mClips = new AudioClip[names.Length];
		// Clip i lasts 60 - 2i seconds of stereo at 44100 Hz. The first is 60 seconds, and the
		// eighteenth (i = 17) is 26 seconds, that is 1146600 samples.
		for (var i = 0; i < names.Length; i++) mixer.mClips[i] = AudioClip.Create(names[i], 44100 * (60 - 2 * i), 2, 44100, false);
		// These arrays run parallel to names, so index i means the same track in every one of
		// them.
		mixer.mTracks = new AudioSource[names.Length];
		mixer.mGroups = new int[names.Length];
		mixer.playing = new bool[names.Length];
		mixer.volumes = new float[names.Length];
		mixer.lengths = new int[names.Length];
		mixer.mGUI = mixerO.AddComponent<MusicGUI>();
		mixer.mGUI.mixer = mixer;
		beachMusic = Make("Beach music").AddComponent<BeachMusic>();
		// There are five entries, one per track. Program prints the volumes of mTracks 0 to 4.
		beachMusic.beachVolumes = new[] {0, 0.5f, 0, 1, 0.6f};
		beachMusic.fadeFactors = new[] {0.3f, 0.05f, 0.02f, 0.1f, 0.03f};
	}
}
